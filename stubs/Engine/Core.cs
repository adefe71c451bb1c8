// Stand-in for the engine's small services: application, log, screen, maths, vectors, scenes.
using System;
using System.IO;

namespace UnityEngine {
  public static class Application {
    public static bool runInBackground;

    public static string persistentDataPath {
      // The engine gives a data folder kept for the application; this stub gives the current
      // directory.
      get { return Directory.GetCurrentDirectory(); }
    }
  }

  public static class Debug {
    public static void Log(object message) {
      Console.Error.WriteLine(message);
    }
  }

  public static class Screen {
    public static int width {
      // These are fixed at 1920×1080 here, unlike the engine, which reports the real screen size.
      get { return 1920; }
    }

    public static int height {
      get { return 1080; }
    }
  }

  public static class Mathf {
    public static float Clamp(float value, float min, float max) {
      return value < min ? min : value > max ? max : value;
    }

    public static int Clamp(int value, int min, int max) {
      return value < min ? min : value > max ? max : value;
    }
  }

  public static class Random {
    private static readonly System.Random random = new System.Random();

    /// <summary>
    /// From min up to but not including max.
    /// </summary>
    public static int Range(int min, int max) {
      return random.Next(min, max);
    }
  }

  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero {
      get { return new Vector3(0, 0, 0); }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) {
      return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b) {
      return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d) {
      return new Vector3(a.x * d, a.y * d, a.z * d);
    }
  }
}

namespace UnityEngine.SceneManagement {
  public static class SceneManager {
    /// <summary>
    /// For the host: the name of the scene last loaded, null before any.
    /// </summary>
    public static string lastLoadedScene { get; internal set; }

    public static void LoadScene(string sceneName) {
      // This only records the name; no scene is loaded.
      lastLoadedScene = sceneName;
    }
  }
}
