/*
 * Checks that a drone configuration built from a 2 to 4 second delay setting fires once enough
 * time has been fed to CheckTrigger in quarter-second steps, and that firing clears the elapsed
 * time and draws a new delay in the same range.
 */
using MelleVel.Scenes.Game.Elements.Doopers;
using MelleVel.Scenes.Game.Elements.Doopers.Settings;
using Xunit;

namespace MelleVel.Tests
{
	public class DroneTests
	{
		readonly DroneSetting setting = new DroneSetting { MinDelay = 2, MaxDelay = 4 };

		[Fact]
		public void FiresAfterADelayWithinTheBoundsThenDrawsANewOne()
		{
			var drone = new DroneConfiguration("drone", setting);
			var delay = drone.TriggerTime;
			Assert.InRange(delay, 2, 4);
			var waited = 0f;
			while (!drone.CheckTrigger(0.25f))
			{
				waited += 0.25f;
				Assert.True(waited < 5);
			}
			// The call that crosses the delay is the one that fires, so the total time fed lies
			// between the delay and one step past it; for a 2.6 s delay the eleventh call fires at
			// 2.75 s.
			Assert.InRange(waited + 0.25f, delay, delay + 0.25f);
			Assert.Equal(0, drone.TimePassed);
			Assert.InRange(drone.TriggerTime, 2, 4);
		}
	}
}
