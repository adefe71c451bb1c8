using System;

using UnityEngine;

using PMod.Gameplay;
using PMod.Score;

namespace PMod.Debug {
  /// <summary>
  /// Gives each DEBUG_VALUE's current value as text, from the state the mod reads.
  /// </summary>
  internal class DebugValues: SingletonMonoBehaviour<DebugValues> {
    private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
    private PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
    private GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;

    // Nothing in the game state names a target, so it is the level's origin unless set.
    public Vector3 targetPosition = Vector3.zero;

    private AnalogInput lastInput;
    private float speedTowardsTargetSum = 0;
    private int ticks = 0;

    public DebugValues() {
      string className = GetType().ToString();
      eventBus.On(GAME_INPUT_EVENT.GAME_SET_STICK_STATE, className, 0, input => { lastInput = input; });
      eventBus.On(VOID_EVENT.GAME_PHYSICS_START, className, 0, () => { speedTowardsTargetSum = 0; ticks = 0; });
      // Priority 1 runs before the overlay's refresh, so the average shown includes this tick.
      eventBus.On(VOID_EVENT.GAME_PHYSICS_TICK, className, 1, () => {
        speedTowardsTargetSum += SpeedTowardsTarget();
        ticks++;
      });
    }

    public string GetValueString(DEBUG_VALUE value) {
      switch (value) {
        case DEBUG_VALUE.GAME_TIME:
          GameTime time = gameplay.CurrentGameTime();
          return String.Format("{0} ({1} control frames)", time.IGTString(), time.controlFrames);
        case DEBUG_VALUE.DIAM_CM:
          return gameplay.CurrentDiameterCm().ToString("0.00");
        case DEBUG_VALUE.VOLUME:
          // A sphere's volume from its diameter: pi * d^3 / 6.
          double d = gameplay.CurrentDiameterCm();
          return (Math.PI * d * d * d / 6).ToString("0.00") + " cm^3";
        case DEBUG_VALUE.POSITION:
          return VectorString(gWork.katamariPosition);
        case DEBUG_VALUE.INTERNAL_VELOCITY:
          return VectorString(gameplay.CurrentObservedVelocity());
        case DEBUG_VALUE.ANALOG_INPUT:
          return lastInput.ToString();
        case DEBUG_VALUE.TARGET_POSITION:
          return VectorString(targetPosition);
        case DEBUG_VALUE.SPEED_TOWARDS_TARGET:
          return SpeedTowardsTarget().ToString("0.00");
        case DEBUG_VALUE.AVG_SPEED_TOWARDS_TARGET:
          return (ticks == 0 ? 0 : speedTowardsTargetSum / ticks).ToString("0.00");
        case DEBUG_VALUE.VELOCITY:
          return Length(gameplay.CurrentObservedVelocity()).ToString("0.00");
        case DEBUG_VALUE.PLAYER_SW_CHANGE:
          return gWork.player[0].u8SwChange.ToString();
        default:
          // The mod reads no katamari matrix from the game.
          return "-";
      }
    }

    /// <summary>
    /// The observed velocity's component along the direction from the katamari to the target;
    /// 0 on the target itself.
    /// </summary>
    private float SpeedTowardsTarget() {
      Vector3 toTarget = targetPosition - gWork.katamariPosition;
      float distance = Length(toTarget);
      if (distance == 0) return 0;
      Vector3 v = gameplay.CurrentObservedVelocity();
      return (v.x * toTarget.x + v.y * toTarget.y + v.z * toTarget.z) / distance;
    }

    private static float Length(Vector3 v) {
      return (float) Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    }

    private static string VectorString(Vector3 v) {
      return String.Format("({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
    }
  }
}
