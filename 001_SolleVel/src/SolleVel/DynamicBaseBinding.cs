using System.Reflection;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// The widgets of one layout. BindPrefab (run by the constructor) fills each public field
    /// with the object of the same name under the prefab: a GameObject field gets the object, a
    /// component field gets its component of the field's type. Subclasses may then set fields by
    /// path themselves.
    /// </summary>
    public class DynamicBaseBinding
    {
        protected GameObject prefab;

        public DynamicBaseBinding(GameObject prefab)
        {
            this.prefab = prefab;
            BindPrefab();
        }

        public virtual void BindPrefab()
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Transform target = FindByName(prefab.transform, field.Name);
                if (target == null)
                {
                    continue;
                }
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(this, target.gameObject);
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(this, target.GetComponent(field.FieldType));
                }
            }
        }

        public void SetActive(bool active)
        {
            prefab.SetActive(active);
        }

        /// <summary>
        /// Searches the whole tree: the direct children first, then each child's subtree in turn.
        /// </summary>
        private static Transform FindByName(Transform root, string name)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                if (root.GetChild(i).name == name)
                {
                    return root.GetChild(i);
                }
            }
            for (int i = 0; i < root.childCount; i++)
            {
                Transform found = FindByName(root.GetChild(i), name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
