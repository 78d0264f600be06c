// Stand-in for the player's device input and screen (host-facing, no Unity counterpart): clicks, drags and keys at GameObject paths, and a text dump of the screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// What the host's user does, delivered as Unity's event system would: pointer handlers on the object at
    /// a path (or the nearest ancestor with a handler of that kind), OnMouse* messages on a pressed 3D
    /// object, Input's mouse and key state, and one engine frame per step. A path is a GameObject.Find
    /// path such as "MainUIForm(Clone)/Top/Mineral".
    /// </summary>
    public static class HostInput
    {
        /// <summary>Moves of the pointer between the two ends of a drag (one frame each).</summary>
        private const int DragSteps = 5;

        /// <summary>
        /// Pointer down, up and click on the object at the path, over two frames. False when there is no
        /// active object there, or a raycast filter lets the pointer through it.
        /// </summary>
        public static bool Click(string path)
        {
            GameObject target = FindTarget(path);
            if (target == null)
            {
                return false;
            }
            Vector2 at = ScreenPosition(target);
            PointerEventData ev = NewPointer(target, at);

            Press(ev, target, at);
            EndFrame();

            Input.SetButton(0, false);
            MouseMessage(target, "OnMouseUp");
            MouseMessage(target, "OnMouseUpAsButton");
            GameObject clickHandler = GetEventHandler<IPointerClickHandler>(target);
            Send<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
            if (ev.pointerPress != null && ev.pointerPress == clickHandler)
            {
                Send<IPointerClickHandler>(ev.pointerPress, h => h.OnPointerClick(ev));
            }
            EndFrame();
            return true;
        }

        /// <summary>
        /// Pointer down on the first object, a drag over several frames to the second's position, then up
        /// there: down/initialize-potential-drag, begin-drag, drag per step, then up, drop (on the second
        /// object) and end-drag. False when either object is missing or inactive.
        /// </summary>
        public static bool Drag(string fromPath, string toPath)
        {
            GameObject from = FindTarget(fromPath);
            GameObject to = from != null ? FindObject(toPath) : null;
            if (to == null)
            {
                return false;
            }
            Vector2 start = ScreenPosition(from);
            Vector2 end = ScreenPosition(to);
            PointerEventData ev = NewPointer(from, start);

            Press(ev, from, start);
            ev.pointerDrag = GetEventHandler<IDragHandler>(from);
            Send<IInitializePotentialDragHandler>(ev.pointerDrag, h => h.OnInitializePotentialDrag(ev));
            EndFrame();

            Vector2 previous = start;
            for (int i = 1; i <= DragSteps; i++)
            {
                Vector2 at = Vector2.Lerp(start, end, (float)i / DragSteps);
                ev.position = at;
                ev.delta = at - previous;
                previous = at;
                Input.MoveMouse(at);
                if (i == DragSteps && to != null)
                {
                    Over(ev, to);
                }
                if (i == 1)
                {
                    Send<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
                }
                Send<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
                MouseMessage(from, "OnMouseDrag");
                EndFrame();
            }

            ev.delta = Vector2.zero;
            Input.SetButton(0, false);
            MouseMessage(from, "OnMouseUp");
            Send<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
            Send<IDropHandler>(GetEventHandler<IDropHandler>(to), h => h.OnDrop(ev));
            Send<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
            EndFrame();
            return true;
        }

        /// <summary>The key goes down (GetKeyDown true for one frame) and up in the next frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            EndFrame();
            Input.SetKey(key, false);
            EndFrame();
        }

        /// <summary>
        /// The screen as text: each active object under the path (all active root objects when the path is
        /// null or empty), indented two spaces a level, with its Text's text in quotes and its Image's sprite
        /// name in brackets.
        /// </summary>
        public static string Show(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (GameObject root in EngineHost.RootObjects())
                {
                    if (root.activeSelf)
                    {
                        Dump(root.transform, 0, sb);
                    }
                }
            }
            else
            {
                GameObject go = GameObject.Find(path);
                if (go == null)
                {
                    return "(no active object at " + path + ")\n";
                }
                Dump(go.transform, 0, sb);
            }
            return sb.ToString();
        }

        private static void Dump(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            Text text = t.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            }
            Image image = t.GetComponent<Image>();
            if (image != null && image.enabled && image.overrideSprite != null)
            {
                sb.Append(" [").Append(image.overrideSprite.name).Append(']');
            }
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    Dump(child, depth + 1, sb);
                }
            }
        }

        private static GameObject FindObject(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogWarning("HostInput: no active object at " + path);
                return null;
            }
            return go;
        }

        /// <summary>The active object at the path, if the pointer can hit it.</summary>
        private static GameObject FindTarget(string path)
        {
            GameObject go = FindObject(path);
            if (go == null)
            {
                return null;
            }
            Vector2 at = ScreenPosition(go);
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.GetComponents<Component>())
                {
                    ICanvasRaycastFilter filter = c as ICanvasRaycastFilter;
                    Behaviour b = c as Behaviour;
                    if (filter != null && (b == null || b.isActiveAndEnabled) && !filter.IsRaycastLocationValid(at, null))
                    {
                        Debug.LogWarning("HostInput: " + c.GetType().Name + " on " + t.name + " lets the pointer through " + path);
                        return null;
                    }
                }
            }
            return go;
        }

        private static Vector2 ScreenPosition(GameObject go)
        {
            Vector3 p = go.transform.position;
            return new Vector2(p.x, p.y);
        }

        private static PointerEventData NewPointer(GameObject target, Vector2 at)
        {
            PointerEventData ev = new PointerEventData(EventSystem.current);
            ev.button = PointerEventData.InputButton.Left;
            ev.position = at;
            ev.delta = Vector2.zero;
            Over(ev, target);
            return ev;
        }

        /// <summary>Puts the pointer over the object: pointerEnter and hovered (it and its ancestors).</summary>
        private static void Over(PointerEventData ev, GameObject target)
        {
            ev.pointerEnter = target;
            ev.hovered.Clear();
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                ev.hovered.Add(t.gameObject);
            }
        }

        /// <summary>The mouse goes down at the position and the pointer-down handler runs (first frame's input).</summary>
        private static void Press(PointerEventData ev, GameObject target, Vector2 at)
        {
            Input.WarpMouse(at);
            Input.SetButton(0, true);
            MouseMessage(target, "OnMouseDown");
            GameObject pressed = GetEventHandler<IPointerDownHandler>(target);
            Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(ev));
            // As in Unity, a press without a down handler is still a press of the click handler.
            ev.pointerPress = pressed != null ? pressed : GetEventHandler<IPointerClickHandler>(target);
        }

        /// <summary>
        /// OnMouseDown/Drag/Up/UpAsButton, which Unity sends to a 3D object under the mouse: sent to the
        /// behaviours of a pressed object that is not a UI object (no RectTransform).
        /// </summary>
        private static void MouseMessage(GameObject go, string message)
        {
            if (go != null && go.activeInHierarchy && !(go.transform is RectTransform))
            {
                go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>Runs one engine frame with the input set so far, then ends the one-frame input states.</summary>
        private static void EndFrame()
        {
            float step = Time.fixedDeltaTime > 0f ? Time.fixedDeltaTime : 1f / 30f;
            EngineHost.Step(step);
            Input.EndFrame();
        }

        /// <summary>The object itself or its nearest ancestor with an enabled handler of the kind.</summary>
        private static GameObject GetEventHandler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> handlers = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                T h = c as T;
                Behaviour b = c as Behaviour;
                if (h != null && (b == null || b.isActiveAndEnabled))
                {
                    handlers.Add(h);
                }
            }
            return handlers;
        }

        /// <summary>Calls the handlers of the kind on the object; an exception is logged, as Unity's event system does.</summary>
        private static void Send<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (T h in Handlers<T>(go))
            {
                try
                {
                    call(h);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
