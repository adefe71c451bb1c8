using System;

using UnityEngine;

namespace PMod.Debug {
  /// <summary>
  /// The two analog sticks' values for one frame, as the game sends them with GAME_INPUT_EVENT.
  /// </summary>
  public struct AnalogInput {
    public Vector2 leftStick;
    public Vector2 rightStick;

    public override string ToString() {
      return String.Format("L({0:0.00}, {1:0.00}) R({2:0.00}, {3:0.00})",
          leftStick.x, leftStick.y, rightStick.x, rightStick.y);
    }
  }
}
