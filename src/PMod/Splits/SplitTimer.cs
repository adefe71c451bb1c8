using System.Collections.Generic;

using PMod.Gameplay;
using PMod.Overworld;

namespace PMod.Splits {
  /// <summary>
  /// Records the splits of the run being played. At physics start it takes the active collection's
  /// conditions for the active run; each tick it takes the next splits, in order, whose conditions
  /// hold, with this tick's game time.
  /// </summary>
  public class SplitTimer : SingletonMonoBehaviour<SplitTimer> {
    private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

    /// <summary>
    /// The splits of the run being or last played; null before the first run.
    /// </summary>
    public SplitTimes active = null;

    private List<SplitCondition> conditions = new List<SplitCondition>();

    public SplitTimer() {
      var label = GetType().ToString();
      eventBus.On(VOID_EVENT.GAME_PHYSICS_START, label, 0, OnPhysicsStart);
      eventBus.On(VOID_EVENT.GAME_PHYSICS_TICK, label, 0, OnPhysicsTick);
    }

    private void OnPhysicsStart() {
      var runId = SingletonMonoBehaviour<PModGameplay>.Instance.ActiveRunID();
      var collection = SingletonMonoBehaviour<PModOverworld>.Instance.ActiveSplitsCollectionTag();
      active = new SplitTimes(runId, collection);
      conditions = SingletonMonoBehaviour<SplitConditionsDB>.Instance.GetSplitConditions(collection, runId);
    }

    private void OnPhysicsTick() {
      var gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
      while (active.splits.Count < conditions.Count && conditions[active.splits.Count].IsMet()) {
        var condition = conditions[active.splits.Count];
        active.splits.Add(new Split { id = condition.id, time = gameplay.CurrentGameTime() });
      }
    }
  }
}
