/*
 * Serializable timer for one drone that fires after a random delay drawn from its DroneSetting
 * range, then draws a new delay.
 */
using MelleVel.Scenes.Game.Elements.Doopers.Settings;
using System;
using UnityEngine;

namespace MelleVel.Scenes.Game.Elements.Doopers
{
    [Serializable]
    public class DroneConfiguration
    {
        public string DroneID;
		public float TriggerTime;
        public float TimePassed;
		public DroneSetting DroneSetting;

        public DroneConfiguration(string DroneID, DroneSetting DroneSetting)
        {
            this.DroneID = DroneID;
            this.DroneSetting = DroneSetting;
            TimePassed = 0;
            TriggerTime = UnityEngine.Random.Range(DroneSetting.MinDelay, DroneSetting.MaxDelay);
        }

        public bool CheckTrigger(float deltaTime)
        {
            if(DroneSetting == null)
            {
                return false;
            }

            // A drawn delay under 1 second is redrawn without counting time, so a setting whose
            // whole range lies below 1 never fires.
            if(TriggerTime < 1f)
            {
                ResetTrigger();
                return false;
            }

            TimePassed += deltaTime;
            // Example: a delay of 7.3 fires on the first frame after 7.3 s have accumulated, then
            // time restarts from 0.
            if (TriggerTime > 1f && TimePassed > TriggerTime)
            {
                ResetTrigger();
                TimePassed = 0;
                return true;
            }
	
            return false;
        }

        public void ResetTrigger()
        {
            TriggerTime = UnityEngine.Random.Range(DroneSetting.MinDelay, DroneSetting.MaxDelay);
        }
    }
}
