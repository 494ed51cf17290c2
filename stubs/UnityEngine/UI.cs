// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button), scene manager
// (UnityEngine.SceneManagement) and navigation agent (UnityEngine.AI): plain state with a trace line
// for each change a person would see.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string value = "";

        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                Engine.Print("text: " + name + " = " + value);
            }
        }
    }

    public class Image : Component
    {
        private float fill = 1;
        private Sprite sprite;

        /// <summary>Clamped to [0, 1]; the trace shows it when its value rounded to two places changes.</summary>
        public float fillAmount
        {
            get { return fill; }
            set
            {
                float old = fill;
                fill = Mathf.Clamp01(value);
                if (Math.Round(old, 2) != Math.Round(fill, 2))
                    Engine.Print("fill: " + name + " = " + Engine.Num((float)Math.Round(fill, 2)));
            }
        }

        public Sprite overrideSprite
        {
            get { return sprite; }
            set
            {
                sprite = value;
                Engine.Print("sprite: " + name + " = " + value.texture.width + "x" + value.texture.height);
            }
        }
    }

    public class Button : Behaviour
    {
        private bool value = true;

        public bool interactable
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                Engine.Print("button: " + name + " interactable = " + value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
    }
}
