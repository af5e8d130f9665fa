/*
 * A typed list collection of GlobalSeedCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Global.Collections
{
    [Utils.Attributes.ListDefination("GlobalSeedCardSettingCollection", typeof(GlobalSeedCardSetting))]
    public class GlobalSeedCardSettingCollection : BaseListCollection<GlobalSeedCardSetting>
    {
        
    }
}
