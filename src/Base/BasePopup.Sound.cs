/*
 * Gives every popup a SoundManager field that Zenject fills when the popup is injected.
 */
using MelleVel.Sound;
using Zenject;

namespace MelleVel.Base
{
	public partial class BasePopup
	{
		[Inject]
		protected SoundManager SoundManager;
	}
}
