namespace PMod.Debug {
  /// <summary>
  /// Held by PModGlobalHotkeys; it has no hotkeys of its own.
  /// </summary>
  internal class DebugGlobalHotkeys: SingletonMonoBehaviour<DebugGlobalHotkeys> {
  }
}
