// Stands in for the Unity engine: UI, events, the event system and scene loading
// (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            // Only listeners added through AddListener are called, while Unity's UnityEvent also
            // calls the persistent ones set up in the editor.
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    // The value stays within minValue..maxValue; onValueChanged fires when it changes.
    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = System.Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        // From the host's pointer (Host.Hover).
        public bool IsPointerOverGameObject() => Host.pointer != null;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public GameObject pointerEnter;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public enum LoadSceneMode
    {
        Single
    }

    // Scenes are built by the host's builders, by build index (Host.scenes).
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // At the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        internal static void RaiseLoaded() => sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
    }
}
