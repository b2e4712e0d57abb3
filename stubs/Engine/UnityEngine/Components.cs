// Stand-in for the Unity engine: Animator, Camera, AudioSource, CanvasGroup, Physics, Ray, LayerMask. No rendering,
// audio or physics: each keeps the values set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    // Parameters are kept; a state "plays" for StateLength seconds of game time from the last Play/Set call.
    public sealed class Animator : Behaviour
    {
        internal const float StateLength = 0.5f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float stateStart;

        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float speed = 1f;

        void Change(string name, object value) { parameters[name] = value; stateStart = Time.time; }
        T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

        public void SetInteger(string name, int value) { Change(name, value); }
        public void SetFloat(string name, float value) { Change(name, value); }
        public void SetBool(string name, bool value) { Change(name, value); }
        public void SetTrigger(string name) { Change(name, true); }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        // Layer weights are kept and do not restart the playing state.
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public int GetInteger(string name) { return Get<int>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public bool GetBool(string name) { return Get<bool>(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        /// <summary>
        /// The state name and layer are ignored; only the timer behind normalizedTime restarts, so
        /// no state actually changes as it does in Unity.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { stateStart = Time.time - normalizedTime * StateLength; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = (Time.time - stateStart) * speed / StateLength };
        }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    // There are no colliders in the stand-in: a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Built-in layers keep Unity's numbers; any other name gets the next free one (from 8) on first use.
        public static int NameToLayer(string layerName)
        {
            // An empty name returns -1 here, so the blank slots in the list are never matched.
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            // Unlike Unity, which returns -1 for a name that is not defined in the project's layer
            // settings, an unknown name is registered here.
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        // The enabled camera tagged "MainCamera", else the first enabled camera; null when there is none.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in EngineLoop.components)
                {
                    var cam = c as Camera;
                    if ((object)cam == null || !cam.enabledState) continue;
                    if (cam.CompareTag("MainCamera")) return cam;
                    if ((object)first == null) first = cam;
                }
                return first;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)Screen.width / Screen.height;
            float x = (pos.x / Screen.width * 2f - 1f) * t * aspect, y = (pos.y / Screen.height * 2f - 1f) * t;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only the flag is set, and isPlaying stays true until Stop or Pause is called, even with
        /// no clip or a clip that does not loop; in Unity it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
