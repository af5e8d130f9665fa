/*
 * A typed list collection of GlobalMoneyCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Global.Collections
{
    [Utils.Attributes.ListDefination("GlobalMoneyCardSettingCollection", typeof(GlobalMoneyCardSetting))]
    public class GlobalMoneyCardSettingCollection : BaseListCollection<GlobalMoneyCardSetting>
    {
        
    }
}
