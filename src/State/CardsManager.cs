/*
 * Holds a reference to the player state manager passed in when it is constructed.
 */
using MelleVel;
using Newtonsoft.Json;
using UnityEngine;

namespace MelleVel.State
{
    public class CardsManager
    {
		public PlayerStateManager PlayerStateManager;

		public CardsManager(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}
    }
}
