// Stand-in for the engine's object model: live objects, components and the frame loop.
// The host drives it:
//   Engine.RunFrame()  one frame: Update() on every live, enabled MonoBehaviour of an active object
//                      that has one, then the keys set down for this frame are released
//                      (Input.SetKeysDown, MyGame.InputController.SetKeysDown).
//   Engine.Reset()     forgets every live object, so every singleton is made afresh on its next
//                      Instance (as the same object, so references kept in static fields stay good),
//                      releases all keys and forgets the loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {
  public static class Engine {
    private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    internal static readonly List<Object> live = new List<Object>();

    public static void RunFrame() {
      foreach (var behaviour in live.OfType<MonoBehaviour>().ToList()) {
        var update = behaviour.GetType().GetMethod("Update", INSTANCE, Type.EmptyTypes);
        if (update != null && behaviour.alive && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
          update.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
      }
      Input.keysDown.Clear();
      MyGame.InputController.keysDown.Clear();
    }

    public static void Reset() {
      live.ForEach(o => o.alive = false);
      live.Clear();
      Input.keysDown.Clear();
      MyGame.InputController.keysDown.Clear();
      SceneManager.lastLoadedScene = null;
    }

    internal static void Register(Object o) {
      o.alive = true;
      live.Add(o);
    }

    internal static void Forget(Object o) {
      o.alive = false;
      live.Remove(o);
    }

    internal static Component Attach(GameObject go, Component c) {
      c.gameObject = go;
      go.components.Add(c);
      Register(c);
      return c;
    }

    /// <summary>
    /// A component as the engine makes one: attached and live before its constructor and field
    /// initialisers run.
    /// </summary>
    internal static Component AddComponent(GameObject go, Type type) {
      return Construct(Attach(go, (Component)RuntimeHelpers.GetUninitializedObject(type)));
    }

    internal static Component Construct(Component c) {
      c.GetType().GetConstructor(INSTANCE, Type.EmptyTypes).Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
      return c;
    }

    /// <summary>
    /// Sets every field of o to its default, as before its constructor first ran.
    /// </summary>
    internal static T Clear<T>(T o) {
      for (var type = o.GetType(); type != null; type = type.BaseType) {
        foreach (var field in type.GetFields(INSTANCE | BindingFlags.DeclaredOnly)) {
          field.SetValue(o, field.FieldType.IsValueType ? RuntimeHelpers.GetUninitializedObject(field.FieldType) : null);
        }
      }
      return o;
    }
  }

  public class Object {
    public string name;
    internal bool alive;

    public static T FindObjectOfType<T>() where T : Object {
      return Engine.live.OfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
      return Engine.live.OfType<T>().ToArray();
    }

    /// <summary>
    /// A copy of original under parent, named as the engine names it ("name(Clone)"), with a
    /// field-wise copy of each component and a copy of each child.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent) {
      var copy = Copy(original, parent);
      copy.name = original.name + "(Clone)";
      return copy;
    }

    private static GameObject Copy(GameObject original, Transform parent) {
      var copy = new GameObject(original.name);
      copy.SetActive(original.activeSelf);
      copy.transform.parent = parent;
      copy.transform.position = original.transform.position;
      foreach (var component in original.components.Where(c => !(c is Transform))) {
        Engine.Attach(copy, (Component)component.MemberwiseClone());
      }
      foreach (Transform child in original.transform) {
        Copy(child.gameObject, copy.transform);
      }
      return copy;
    }

    /// <summary>
    /// A GameObject goes with its components and children; a component leaves its object.
    /// </summary>
    public static void DestroyImmediate(Object obj) {
      if (obj is GameObject go) {
        go.transform.children.ToList().ForEach(child => DestroyImmediate(child.gameObject));
        go.transform.parent = null;
        go.components.ForEach(Engine.Forget);
        Engine.Forget(go);
      } else if (obj is Component c) {
        c.gameObject.components.Remove(c);
        Engine.Forget(c);
      }
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }

    public Transform transform {
      get { return gameObject.transform; }
    }

    /// <summary>
    /// A component made with new gets an object of its own, as if added to a new GameObject.
    /// </summary>
    public Component() {
      if (gameObject == null) {
        Engine.Attach(new GameObject(GetType().Name), this);
      }
    }

    public T GetComponent<T>() {
      return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>() {
      return gameObject.GetComponentInChildren<T>();
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
  }
}
