/*
 * Lists thirteen major game events as enum values numbered from zero in declaration order.
 */
namespace MelleVel.State
{
  public enum SaveMajorEvents
  {
    PlayerLevelUp,
    GotJar,
    OpenedJar,
    GamePaused,
    GameSuspended,
    GameResumed,
    GotCash,
    GotGems,
    GotMetacurrency,
    FacebookConnected,
    LocationOpened,
    SaveManagerUnlocked,
    SaveManagerLocked
  }
}
