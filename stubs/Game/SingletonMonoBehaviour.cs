// Stand-in for the game's singleton component base.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Instance makes the component on first use the way the engine does: on a new GameObject, live,
/// and returned to anyone who asks before its constructor and field initialisers have run, so two
/// singletons that read each other's Instance while initialising get each other. After
/// Engine.Reset the same object is cleared and made afresh.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
  private static T instance;

  public static T Instance {
    get {
      if (instance == null || !instance.alive) {
        var obj = instance == null ? (T)RuntimeHelpers.GetUninitializedObject(typeof(T)) : Engine.Clear(instance);
        Engine.Attach(new GameObject(typeof(T).Name), obj);
        instance = obj;
        Engine.Construct(obj);
      }
      return instance;
    }
  }
}
