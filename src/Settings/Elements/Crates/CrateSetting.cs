using MelleVel.Collections;
using MelleVel.Scenes.Game.Popups.Crates;
using MelleVel.Utils.Attributes;

namespace MelleVel.Settings.Elements.Crates
{
	/// <summary>
	/// A crate from the settings, named by its id (daily goals refer to it by crateId).
	/// </summary>
	public class CrateSetting
	{
		public string Id { get; set; }

		public CrateSkinType CrateSkinType { get; set; }
	}

	[ListDefination("CrateSettingCollection", typeof(CrateSetting))]
	public class CrateSettingCollection : BaseListCollection<CrateSetting>
	{
		public CrateSetting FindById(string id)
		{
			return Find(s => s.Id == id);
		}

		public CrateSetting FindByType(CrateSkinType type)
		{
			return Find(s => s.CrateSkinType == type);
		}
	}
}
