// Stand-in for the engine's GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    private bool active = true;

    public Transform transform { get; }

    public GameObject(string name, params Type[] components) {
      this.name = name;
      Engine.Register(this);
      transform = (Transform)Engine.AddComponent(this, typeof(Transform));
      foreach (var type in components) {
        Engine.AddComponent(this, type);
      }
    }

    public bool activeSelf {
      get { return active; }
    }

    public bool activeInHierarchy {
      get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value) {
      active = value;
    }

    public T GetComponent<T>() {
      return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// This object's first, else the first found depth-first among its children.
    /// </summary>
    public T GetComponentInChildren<T>() {
      var found = GetComponent<T>();
      for (int i = 0; found == null && i < transform.children.Count; i++) {
        found = transform.children[i].gameObject.GetComponentInChildren<T>();
      }
      return found;
    }

    public T AddComponent<T>() where T : Component {
      return (T)Engine.AddComponent(this, typeof(T));
    }
  }

  /// <summary>
  /// Position is kept as set, not derived from the parent's.
  /// </summary>
  public class Transform : Component, IEnumerable {
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Vector3 position;

    public Transform parent {
      get { return parentTransform; }
      set {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
      }
    }

    /// <summary>
    /// "a/b/c": the child named a, its child b, b's child c; null when one is missing.
    /// </summary>
    public Transform Find(string path) {
      var found = this;
      foreach (var name in path.Split('/')) {
        found = found.children.FirstOrDefault(child => child.gameObject.name == name);
        if (found == null) return null;
      }
      return found;
    }

    public void Translate(float x, float y, float z) {
      position += new Vector3(x, y, z);
    }

    /// <summary>
    /// By index, as the engine does: children added while enumerating are visited too.
    /// </summary>
    public IEnumerator GetEnumerator() {
      for (int i = 0; i < children.Count; i++) {
        yield return children[i];
      }
    }
  }
}
