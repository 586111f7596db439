/*
 * Builds scene objects in code. Obj creates a named GameObject under a parent, and Label adds a
 * Text to it, plus a Localize component when asked. Btn wires click listeners, and Blank makes a
 * one-pixel sprite. ClickSound must be set before Btn is called, because a button built while it
 * is null never gets the sound.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using I2.Loc;

namespace GarlavioStart
{
    /// <summary>
    /// What a scene file would hold, written as code: objects, components and wired fields.
    /// </summary>
    public class SceneBuilder
    {
        /// <summary>
        /// Every button also plays the click sound in the game scene.
        /// </summary>
        protected UnityAction ClickSound;

        protected static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's local position, rotation and scale as they are
            // instead of preserving world values; a null parent leaves it at the scene root.
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        protected static GameObject Obj(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = Obj(name, parent);
            go.transform.localPosition = localPosition;
            return go;
        }

        protected static Text Label(string name, Transform parent, string text = "", bool localized = false, bool active = true)
        {
            Text label = Obj(name, parent, active).AddComponent<Text>();
            label.text = text;
            // Adding Localize does not change the text; the label keeps the given text until a
            // term is set on it.
            if (localized) label.gameObject.AddComponent<Localize>();
            return label;
        }

        protected Button Btn(string name, Transform parent, params UnityAction[] actions)
        {
            return Btn(Obj(name, parent), actions);
        }

        protected Button Btn(GameObject go, params UnityAction[] actions)
        {
            Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            // UnityEvent listeners run in the order they were added, so the given actions run
            // first and the click sound is added last.
            foreach (UnityAction action in actions) button.onClick.AddListener(action);
            if (ClickSound != null) button.onClick.AddListener(ClickSound);
            return button;
        }

        protected static Sprite Blank(string name)
        {
            // A one-pixel texture shown through a one-unit rect with its pivot at the centre,
            // named after the argument.
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
