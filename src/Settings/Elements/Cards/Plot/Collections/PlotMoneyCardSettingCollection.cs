/*
 * A typed list collection of PlotMoneyCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Plot.Collections
{
    [Utils.Attributes.ListDefination("PlotMoneyCardSettingCollection", typeof(PlotMoneyCardSetting))]
    public class PlotMoneyCardSettingCollection : BaseListCollection<PlotMoneyCardSetting>
    {
        
    }
}
