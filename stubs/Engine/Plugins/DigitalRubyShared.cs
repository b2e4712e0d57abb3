// Stands in for the Fingers gesture plug-in (DigitalRubyShared): no touch screen is read; a test fires a tap
// at a screen point through FingersScript.Instance.Tap, which ends every tap gesture added there.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState { Possible, Began, Executing, Ended, EndPending, Failed }

    public struct GestureTouch
    {
        public GestureTouch(float x, float y) { X = x; Y = y; }
        public float X { get; private set; }
        public float Y { get; private set; }
    }

    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture, ICollection<GestureTouch> touches);

    public class GestureRecognizer
    {
        public GestureRecognizerState State { get; protected set; }
        public float FocusX { get; protected set; }
        public float FocusY { get; protected set; }

        public event GestureRecognizerStateUpdatedDelegate Updated;

        protected void SetState(GestureRecognizerState state, ICollection<GestureTouch> touches)
        {
            State = state;
            if (Updated != null) Updated(this, touches);
        }
    }

    public class TapGestureRecognizer : GestureRecognizer
    {
        /// <summary>
        /// The tap goes straight to Ended with no touch tracked, so the real recognizer's time and
        /// distance limits never apply. State is then set back to Possible without a second Updated
        /// call.
        /// </summary>
        internal void Tap(float x, float y)
        {
            FocusX = x;
            FocusY = y;
            SetState(GestureRecognizerState.Ended, new[] { new GestureTouch(x, y) });
            State = GestureRecognizerState.Possible;
        }
    }

    public class FingersScript : MonoBehaviour
    {
        static FingersScript instance;
        readonly List<GestureRecognizer> gestures = new List<GestureRecognizer>();

        public static FingersScript Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("FingersScript");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<FingersScript>();
                }
                return instance;
            }
        }

        public bool AddGesture(GestureRecognizer gesture)
        {
            if (gesture == null || gestures.Contains(gesture)) return false;
            gestures.Add(gesture);
            return true;
        }

        /// <summary>A finished tap at screen point (x, y), handed to every tap gesture added.</summary>
        public void Tap(float x, float y)
        {
            foreach (var g in gestures.ToArray())
            {
                var tap = g as TapGestureRecognizer;
                if (tap != null) tap.Tap(x, y);
            }
        }
    }
}
