// Stand-in for the Unity engine: only the UnityEngine and UnityEngine.UI members this project calls,
// with a plain text layout in place of the engine's font renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public Vector2 size;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow,
    }

    public class Component
    {
        internal bool awake;

        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if(active)
            {
                Wake(component);
            }

            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            if(active)
            {
                components.ToList().ForEach(Wake);
            }
        }

        // The engine calls Awake once, whatever its access.
        private static void Wake(Component component)
        {
            if(!component.awake)
            {
                component.awake = true;
                component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;

        public Rect rect => new Rect { size = sizeDelta };
    }

    public struct UILineInfo
    {
        public float height;
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
        public HorizontalWrapMode horizontalOverflow;
        public bool resizeTextForBestFit;
        public Vector2 generationExtents;
    }

    public class TextGenerator
    {
        public List<UILineInfo> lines = new List<UILineInfo>();

        // Each character is size / 2 wide and each line size tall; best fit shrinks the size until the lines fit
        // the extents' height.
        public void Populate(string str, TextGenerationSettings settings)
        {
            int size = settings.fontSize;
            // Unity's best fit searches between the resizeTextMinSize and resizeTextMaxSize
            // settings and can also grow the text, but this stub only shrinks it, from fontSize
            // down to 1.
            while(settings.resizeTextForBestFit && size > 1 && CountLines(str, settings, size) * size * settings.lineSpacing > settings.generationExtents.y)
            {
                size--;
            }

            lines = Enumerable.Repeat(new UILineInfo { height = size }, CountLines(str, settings, size)).ToList();
        }

        private static int CountLines(string str, TextGenerationSettings settings, int size)
        {
            int count = str.Length > 0 ? 1 : 0;
            float lineWidth = 0;
            foreach(char c in str)
            {
                bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && lineWidth > 0 && lineWidth + size / 2f > settings.generationExtents.x;
                if(c == '\n' || wrap)
                {
                    count++;
                    lineWidth = 0;
                }

                lineWidth += c == '\n' ? 0 : size / 2f;
            }

            return count;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public float lineSpacing = 1;
        public HorizontalWrapMode horizontalOverflow;
        public bool resizeTextForBestFit;
        public TextGenerator cachedTextGenerator = new TextGenerator();

        public RectTransform rectTransform => gameObject.GetComponent<RectTransform>();

        public float preferredHeight
        {
            get
            {
                // Unity's preferredHeight lays the text out on a separate layout generator, for
                // the rect's width with no height limit. This stub fills cachedTextGenerator with
                // the rect's full size, so the rect's height and best fit change the result.
                cachedTextGenerator.Populate(text, GetGenerationSettings(rectTransform.rect.size));
                return cachedTextGenerator.lines.Sum(line => line.height) * lineSpacing;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, lineSpacing = lineSpacing, horizontalOverflow = horizontalOverflow, resizeTextForBestFit = resizeTextForBestFit, generationExtents = extents };
        }
    }
}
