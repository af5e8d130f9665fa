/*
 * A typed list collection of GlobalGemCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Global.Collections
{
    [Utils.Attributes.ListDefination("GlobalGemCardSettingCollection", typeof(GlobalGemCardSetting))]
    public class GlobalGemCardSettingCollection : BaseListCollection<GlobalGemCardSetting>
    {
        
    }
}
