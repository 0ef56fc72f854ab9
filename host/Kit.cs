// Scene-building helpers for the host's scene builders (MenuScenes, GameScenes, StoreScene).
using UnityEngine;

namespace CandyMazeHost
{
    public static class Kit
    {
        // parent null = a new root; creates the missing children along a '/' path and returns the last one.
        public static GameObject Node(GameObject parent, string path)
        {
            Transform current = parent == null ? null : parent.transform;
            foreach (string name in path.Split('/'))
            {
                Transform next = current == null ? null : current.Find(name);
                if (next == null)
                {
                    GameObject go = new GameObject(name);
                    if (current != null)
                    {
                        go.transform.parent = current;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                    }
                    next = go.transform;
                }
                current = next;
            }
            return current.gameObject;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        public static UILabel Label(GameObject parent, string path, string text)
        {
            UILabel label = Add<UILabel>(Node(parent, path));
            label.text = text;
            return label;
        }

        public static UISprite Sprite(GameObject parent, string path, string spriteName)
        {
            UISprite sprite = Add<UISprite>(Node(parent, path));
            sprite.spriteName = spriteName;
            return sprite;
        }

        // A clickable node; with a target, the click is forwarded as `method` (NGUI's UIButtonMessage), else the
        // button's own scripts get OnClick.
        public static GameObject Button(GameObject parent, string path, GameObject target, string method)
        {
            GameObject go = Node(parent, path);
            Add<BoxCollider>(go);
            if (target != null)
            {
                UIButtonMessage message = Add<UIButtonMessage>(go);
                message.target = target;
                message.functionName = method;
            }
            return go;
        }

        // Places go at x,y in its parent.
        public static GameObject At(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static GameObject Prefab(GameObject go)
        {
            Engine.MakePrefab(go);
            return go;
        }
    }
}
