/*
 * A component type with no state or behavior of its own, only an empty constructor.
 */
using MelleVel.Scenes.Game;
using MelleVel.State;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Game.Menu.Elements {

    public class PlatinumSinkContainer : MonoBehaviour
    {
        public PlatinumSinkContainer()
        {
        }
    }
}
