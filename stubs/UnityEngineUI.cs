// Stand-in for Unity's UI package (UnityEngine.UI): the text, slider, image and grid that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        internal override string Show() { return "text \"" + text + "\""; }
    }

    public class Slider : Behaviour
    {
        private float _value;

        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Setting a new value calls the onValueChanged listeners.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                // Unity's Slider clamps the value to minValue and maxValue (0 to 1 by default) and
                // can round to whole numbers; this stub stores any value.
                _value = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override string Show() { return "value " + _value.ToString(CultureInfo.InvariantCulture); }

        public class SliderEvent
        {
            private List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call) { listeners.Add(call); }

            public void Invoke(float value) { foreach (Action<float> call in listeners.ToArray()) call(value); }
        }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;

        internal override string Show() { return "color " + color; }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;

        internal override string Show() { return "cell " + cellSize; }
    }
}
