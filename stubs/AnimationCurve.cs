// Stand-in for the engine's AnimationCurve and Keyframe: keys in time order, evaluated linearly between them.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        // Linear between the keys around time; the first or last key's value outside them; 0 with no keys.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe from = keys[i - 1];
                    Keyframe to = keys[i];
                    float span = to.time - from.time;
                    if (span <= 0f)
                    {
                        return to.value;
                    }
                    return from.value + (to.value - from.value) * ((time - from.time) / span);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
