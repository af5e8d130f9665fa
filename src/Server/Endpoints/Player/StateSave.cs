/*
 * Builds the request for the "players/state/save" endpoint. Fluent setters put the chosen action
 * and game data into Data, and Prepare adds the player, device, save and any social identifiers.
 * StateSaveAction carries the choice between saving and loading one conflicting state.
 */
using MelleVel.Extensions;
using MelleVel.Persisting;
using MelleVel.Server.Endpoints.Base.Wildcard;
using Newtonsoft.Json.Linq;
using System;
using Zenject;
using Newtonsoft.Json;
using MelleVel.Facebook;
using MelleVel.Server.Endpoints.Player.Response;

namespace MelleVel.Server.Endpoints.Player
{
    /// <summary>
    /// Tells the server whether to save or to load a picked conflicting state; the private
    /// constructor means instances come only from the two factory methods.
    /// </summary>
    public class StateSaveAction
    {
        public StateSaveActions Action;
        public StateSaveResponseElements.ConflictingState SelectedState;

        private StateSaveAction()
        {

        }

        public static StateSaveAction ForceSave()
        {
            return new StateSaveAction()
            {
                Action = StateSaveActions.Save,
            };
        }

        /// <summary>
        /// The picked state's Hash is what SetAction later sends as actionData.
        /// </summary>
        public static StateSaveAction ForceLoad(StateSaveResponseElements.ConflictingState SelectedState)
        {
            return new StateSaveAction()
            {
                Action = StateSaveActions.Load,
                SelectedState = SelectedState,
            };
        }
    }

    public class StateSave : BaseWildcardEndpointRequest<StateSave, StateSaveResponse>
    {        
        /// <summary>
        /// Zenject injects these managers, and both Unity and Json.NET serialization skip them.
        /// </summary>
        [NonSerialized, Inject, JsonIgnore]
        protected FacebookManager FacebookManager;
        [NonSerialized, Inject, JsonIgnore]
        protected GameCenterManager GameCenterManager;

        public StateSave() : base()
        {
        }
                
        #region CreateEndpoint

        public override string Endpoint
        {
            get
            {
                return "players/state/save";
            }
        }
        /// <summary>
        /// A null action adds nothing and returns the request unchanged; otherwise the enum name is
        /// lower-cased, so Save is sent as "save".
        /// </summary>
        public StateSave SetAction(StateSaveAction Action)
        {
            if (Action == null)
            {
                return this;
            }

            Data.Add("action", Action.Action.ToString().ToLower());
            // actionData is added only when a state was picked, as ForceLoad does; ForceSave sends
            // the action alone.
            if (Action != null && Action.SelectedState != null)
            {
                Data.Add("actionData", Action.SelectedState.Hash);
            }

            return this;
        }

        public StateSave SetGameData(string gameData)
        {
            Data.Add("gameData", gameData);

            return this;
        }

        protected override void Prepare()
        {
            // Social IDs are sent only when non-empty, so a player without a Facebook or Game
            // Center ID sends no such key.
            if (!string.IsNullOrEmpty(FacebookManager.FacebookID))
            {
                Data.Add("facebookID", FacebookManager.FacebookID);
            }

            if (!string.IsNullOrEmpty(GameCenterManager.GameCenterID))
            {
                Data.Add("gameCenterID", GameCenterManager.GameCenterID);
            }

            Data.Add("playerID", PlayerStateManager.GetPlayerID());
            Data.Add("deviceID", AnalyticsManager.DeviceID);
            Data.Add("deviceName", AnalyticsManager.DeviceName);
            Data.Add("saveID", PlayerStateManager.State.SaveID);

        }

        #endregion
    }
}
