// Stand-in for the player's screen and mouse: reads the open windows (BaseMediator.OpenList, bottom to top) and every
// object in each window (the widgets its code looked up, the items and tips added to it), in a battle the creatures on
// the battlefield, and clicks (one frame with the mouse button down, then NGUI's click) or types through NGUI's UICamera.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Player
{
    public static class Screen
    {
        // one object of a window as "show" lists it
        sealed class Widget
        {
            public GameObject go;
            public CGameObject com;   // the game's widget wrapping it, if its code looked it up
            public int depth;
        }

        // window: null for all, else only the windows whose name contains it
        public static string Show(string window)
        {
            StringBuilder sb = new StringBuilder();
            IList<BaseMediator> open = BaseMediator.OpenList;
            if (open.Count == 0)
            {
                sb.Append("(no window open)\n");
            }
            foreach (BaseMediator bm in open)
            {
                if (window != null && bm.GetType().Name.IndexOf(window, System.StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                sb.Append("== ").Append(bm.GetType().Name).Append('\n');
                foreach (Widget w in Widgets(bm))
                {
                    sb.Append(new string(' ', 2 + 2 * w.depth)).Append(Describe(w)).Append('\n');
                }
            }
            if (MediatorManager.Ins.isBattle && (window == null || "Battlefield".IndexOf(window, System.StringComparison.OrdinalIgnoreCase) >= 0))
            {
                // the battle scene under the windows: each creature, its camp, cell and health
                sb.Append("== Battlefield\n");
                foreach (Creature c in Battlefield.Ins.GetListCreature())
                {
                    BoundAttribute hp = c.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH);
                    sb.Append("  ").Append(c.creatureConfigVo.name).Append(" uId:").Append(c.uId).Append("  ").Append(c.eBattleCamp)
                        .Append("  cell ").Append(c.navInfo.currentPoint.x).Append(',').Append(c.navInfo.currentPoint.y)
                        .Append("  hp ").Append(hp.Attribute).Append('/').Append(hp.Max).Append(c.IsAlive() ? "\n" : "  dead\n");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// In the Unity player, NGUI's UICamera sends a click to the object it finds under the
        /// mouse by a raycast. Here Find picks the object by its name instead, so
        /// Input.mousePosition plays no part in choosing it.
        /// </summary>
        public static string Click(string name, int index)
        {
            GameObject go = Find(name, index);
            if (go == null)
            {
                return "no " + name + " on the screen";
            }
            Input.PressMouseButton(0);
            Program.Run(1);
            return UICamera.Click(go) ? "clicked " + name : name + " can't be clicked (hidden or disabled)";
        }

        public static string Type(string name, string text)
        {
            GameObject go = Find(name, 0);
            if (go == null || go.GetComponent<UIInput>() == null)
            {
                return "no input " + name + " on the screen";
            }
            return UICamera.Type(go, text) ? "typed into " + name : name + " is hidden";
        }

        // index 0: the first active one in the topmost window that has one; N: the N-th as "show" lists them
        static GameObject Find(string name, int index)
        {
            List<GameObject> all = new List<GameObject>();
            GameObject top = null;
            foreach (BaseMediator bm in BaseMediator.OpenList)
            {
                GameObject first = null;
                foreach (Widget w in Widgets(bm))
                {
                    if (w.go.name == name)
                    {
                        all.Add(w.go);
                        if (first == null && w.go.activeInHierarchy)
                        {
                            first = w.go;
                        }
                    }
                }
                if (first != null)
                {
                    top = first;
                }
            }
            if (index > 0)
            {
                return index <= all.Count ? all[index - 1] : null;
            }
            return top ?? (all.Count > 0 ? all[0] : null);
        }

        static List<Widget> Widgets(BaseMediator bm)
        {
            List<Widget> list = new List<Widget>();
            if (bm.panel == null || bm.panel.go == null)
            {
                return list;
            }
            Dictionary<GameObject, CGameObject> coms = new Dictionary<GameObject, CGameObject>();
            Coms(bm.panel, coms);
            Walk(bm.panel.go.transform, 0, coms, list);
            return list;
        }

        static void Coms(CPanel panel, Dictionary<GameObject, CGameObject> coms)
        {
            foreach (CGameObject com in panel.Coms)
            {
                if (com.Go != null)
                {
                    coms[com.Go] = com;
                }
                foreach (BaseComponentView item in com.Items)
                {
                    if (item.panel != null)
                    {
                        Coms(item.panel, coms);
                    }
                }
            }
        }

        static void Walk(Transform parent, int depth, Dictionary<GameObject, CGameObject> coms, List<Widget> list)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                CGameObject com;
                coms.TryGetValue(child.gameObject, out com);
                list.Add(new Widget { go = child.gameObject, com = com, depth = depth });
                Walk(child, depth + 1, coms, list);
            }
        }

        static string Describe(Widget w)
        {
            string kind;
            string value;
            if (w.com != null)
            {
                kind = w.com.GetType().Name;
                if (kind.StartsWith("C"))
                {
                    kind = kind.Substring(1);
                }
                value = Value(w.com);
            }
            else
            {
                Read(w.go, out kind, out value);
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(kind.PadRight(11)).Append(' ').Append(w.go.name);
            if (value != null)
            {
                sb.Append("  ").Append(value);
            }
            if (!w.go.activeInHierarchy)
            {
                sb.Append("  [hidden]");
            }
            return sb.ToString();
        }

        static string Value(CGameObject com)
        {
            if (com is CLabel)
            {
                return Quote(((CLabel)com).Text);
            }
            if (com is CInput)
            {
                return Quote(((CInput)com).Text);
            }
            if (com is CCheckbox)
            {
                return ((CCheckbox)com).IsChecked ? "[x]" : "[ ]";
            }
            if (com is CProgressBar)
            {
                return ((CProgressBar)com).GetValue().ToString("0.00");
            }
            string kind;
            string value;
            Read(com.Go, out kind, out value);
            return value;
        }

        // an object no widget of the game wraps: known by its NGUI parts
        static void Read(GameObject go, out string kind, out string value)
        {
            kind = "GameObject";
            value = null;
            UIInput input = go.GetComponent<UIInput>();
            UILabel label = go.GetComponent<UILabel>();
            UIProgressBar bar = go.GetComponent<UIProgressBar>();
            UISprite sprite = go.GetComponent<UISprite>();
            UITexture texture = go.GetComponent<UITexture>();
            if (input != null)
            {
                kind = "Input";
                value = Quote(input.value);
            }
            else if (label != null)
            {
                kind = "Label";
                value = Quote(label.text);
            }
            else if (bar != null)
            {
                kind = "ProgressBar";
                value = bar.value.ToString("0.00");
            }
            else if (go.GetComponent<UIButton>() != null)
            {
                kind = "Button";
                value = sprite != null && !string.IsNullOrEmpty(sprite.spriteName) ? "sprite " + sprite.spriteName : null;
            }
            else if (sprite != null)
            {
                kind = "Sprite";
                value = string.IsNullOrEmpty(sprite.spriteName) ? null : "sprite " + sprite.spriteName;
            }
            else if (texture != null)
            {
                kind = "Texture";
                value = texture.mainTexture == null ? null : "texture " + texture.mainTexture.name;
            }
        }

        static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\n", "\\n") + "\"";
        }
    }
}
