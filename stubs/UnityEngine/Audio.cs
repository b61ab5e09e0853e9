// Stands in for the Unity engine: the audio mixer (UnityEngine.Audio). Nothing is played.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // The exposed parameters by name, in dB.
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public AudioMixer(params string[] exposed)
        {
            foreach (var name in exposed) parameters[name] = 0;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name)) return false;
            parameters[name] = value;
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
