// Engine stand-in: float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp(float _value, float _min, float _max)
        {
            if (_value < _min)
            {
                return _min;
            }
            return _value > _max ? _max : _value;
        }

        public static float Clamp01(float _value)
        {
            return Clamp(_value, 0f, 1f);
        }

        public static float Lerp(float _from, float _to, float _t)
        {
            return _from + (_to - _from) * Clamp01(_t);
        }

        public static int RoundToInt(float _value)
        {
            return (int)Math.Round(_value);
        }
    }
}
