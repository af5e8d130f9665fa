/*
 * A typed list collection of PlotSeedCardSetting entries, tagged with ListDefination; all its
 * behavior comes from BaseListCollection.
 */
using MelleVel.Collections;
using Sirenix.OdinInspector;

namespace MelleVel.Settings.Elements.Cards.Plot.Collections
{
    [Utils.Attributes.ListDefination("PlotSeedCardSettingCollection", typeof(PlotSeedCardSetting))]
    public class PlotSeedCardSettingCollection : BaseListCollection<PlotSeedCardSetting>
    {
        
    }
}
