/*
 * Three flags: whether progress happened, and whether device or server time was used.
 */
using UnityEngine;

namespace MelleVel.State
{
    public class PlayerStateProgression
    {

        public bool DidProgressed { get; set; }

        public bool UsedDeviceTime { get; set; }

        public bool UsedServerTime { get; set; }
    }


}
