/*
 * A typed list collection of BusinessSeedCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Business.Collections
{
    [Utils.Attributes.ListDefination("BusinessSeedCardSettingCollection", typeof(BusinessSeedCardSetting))]
    public class BusinessSeedCardSettingCollection : BaseListCollection<BusinessSeedCardSetting>
    {
        
    }
}
