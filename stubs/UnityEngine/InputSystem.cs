// Stand-in for Unity's Input System (not a device layer): actions bound to key names, which the
// player presses for one frame through InputSystem.Press.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public readonly string name;
        readonly Dictionary<string, Vector2> bindings = new Dictionary<string, Vector2>();
        bool enabled;
        bool pressed;
        Vector2 value;

        public InputAction(string name) { this.name = name; }

        /// <summary>Binds a key; a Vector2 action reads the given direction while it is pressed.</summary>
        public InputAction AddBinding(string key, Vector2 direction = default)
        {
            bindings[key] = direction;
            return this;
        }

        public void Enable() { enabled = true; }
        public void Disable() { enabled = false; }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return enabled ? (TValue)(object)value : default;
        }

        public bool WasPressedThisFrame() { return enabled && pressed; }

        internal void Press(string key)
        {
            if (bindings.TryGetValue(key, out Vector2 v)) { pressed = true; value = v; }
        }

        internal void Release() { pressed = false; value = Vector2.zero; }
    }

    public class InputActionMap
    {
        public readonly string name;
        public readonly List<InputAction> actions = new List<InputAction>();
        public InputActionMap(string name) { this.name = name; }

        public InputAction AddAction(string name)
        {
            InputAction a = new InputAction(name);
            actions.Add(a);
            return a;
        }

        public void Enable() { actions.ForEach(a => a.Enable()); }
        public void Disable() { actions.ForEach(a => a.Disable()); }
    }

    public class InputActionAsset
    {
        public readonly List<InputActionMap> actionMaps = new List<InputActionMap>();

        public InputActionMap FindActionMap(string nameOrId) { return actionMaps.Find(m => m.name == nameOrId); }

        /// <summary>
        /// This stub matches only a bare action name. Unity's FindAction also accepts a
        /// "map/action" path or an ID.
        /// </summary>
        public InputAction FindAction(string actionNameOrId)
        {
            foreach (InputActionMap m in actionMaps)
            {
                InputAction a = m.actions.Find(x => x.name == actionNameOrId);
                if (a != null) { return a; }
            }
            return null;
        }
    }

    public class PlayerInput : MonoBehaviour { public InputActionAsset actions; }

    public static class InputSystem
    {
        public static InputActionAsset actions;

        /// <summary>Stand-in only: the key counts as pressed in the next frame.</summary>
        public static void Press(string key)
        {
            Keyboard.current.anyKey.wasPressedThisFrame = true;
            foreach (InputActionMap m in actions.actionMaps) { m.actions.ForEach(a => a.Press(key)); }
        }

        /// <summary>Ends the frame: every key is released.</summary>
        public static void Update()
        {
            Keyboard.current.anyKey.wasPressedThisFrame = false;
            // Every action is released at the end of each frame, so no key is ever held. ReadValue
            // gives a direction only during the one frame after Press, unlike a held key in Unity.
            foreach (InputActionMap m in actions.actionMaps) { m.actions.ForEach(a => a.Release()); }
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl { public bool wasPressedThisFrame; }
}

namespace UnityEngine.InputSystem
{
    using UnityEngine.InputSystem.Controls;

    public class Keyboard
    {
        public static Keyboard current = new Keyboard();
        public readonly ButtonControl anyKey = new ButtonControl();
    }

    public class Gamepad
    {
        // no pad is connected
        public static Gamepad current { get { return null; } }
        public ButtonControl buttonSouth, buttonEast, buttonWest, buttonNorth, startButton, selectButton,
            leftShoulder, rightShoulder, leftTrigger, rightTrigger, leftStickButton, rightStickButton;
    }
}
