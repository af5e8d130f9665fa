/*
 * A typed list collection of BusinessMoneyCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Business.Collections
{
    [Utils.Attributes.ListDefination("BusinessMoneyCardSettingCollection", typeof(BusinessMoneyCardSetting))]
    public class BusinessMoneyCardSettingCollection : BaseListCollection<BusinessMoneyCardSetting>
    {
        
    }
}
