/*
 * A typed list collection of GlobalIAPCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
namespace MelleVel.Settings.Elements.Cards.Global.Collections
{
    using MelleVel.Collections;

    [Utils.Attributes.ListDefination("GlobalIAPCardSettingCollection", typeof(GlobalIAPCardSetting))]
    public class GlobalIAPCardSettingCollection : BaseListCollection<GlobalIAPCardSetting>
    {
        
    }
}
