using MelleVel.Collections;
using MelleVel.Utils.Attributes;

namespace MelleVel.Settings.Elements
{
	/// <summary>
	/// A business of a location: its key, its shown name and its icon's sprite name.
	/// </summary>
	public class BusinessSetting
	{
		public string Key { get; set; }

		public string Name { get; set; }

		public string IconName { get; set; }
	}

	[ListDefination("BusinessSettingCollection", typeof(BusinessSetting))]
	public class BusinessSettingCollection : BaseListCollection<BusinessSetting>
	{
		/// <summary>
		/// Null for an unknown key.
		/// </summary>
		public BusinessSetting GetByKey(string key)
		{
			return Find(s => s.Key == key);
		}
	}
}
