/*
 * Reuses instances of a template under one parent. Allocate takes a pooled item or instantiates
 * one, calls OnAllocate and activates it. Recycle calls OnRecyle, deactivates the item and returns
 * it to the stack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolleVel
{
    public class ObjPoolMono<T> where T : MonoBehaviour, IObj
    {
        private Stack<T> pool;
        private List<T> usingList;
        private T template;
        private Transform parent;

        public ObjPoolMono(T template, Transform parent)
        {
            this.template = template;
            this.parent = parent;
            pool = new Stack<T>();
            usingList = new List<T>();
        }

        T Create()
        {
            var item = GameObject.Instantiate(template, parent);
            item.OnCreate();
            return item;
        }

        public T Allocate(IData initData)
        {
            // Create calls OnCreate only for new instances, so per-object setup runs once for each
            // instance.
            var item = pool.Count > 0 ? pool.Pop() : Create();
            item.OnAllocate(initData);
            item.gameObject.SetActive(true);
            usingList.Add(item);
            return item;
        }

        public void Recycle(T obj)
        {
            pool.Push(obj);
            obj.OnRecyle();
            obj.gameObject.SetActive(false);
            usingList.Remove(obj);
        }
        public void RecyleAll()
        {
            // Both collections are rebuilt from the parent's children. Every child that carries T,
            // whether active or already pooled, is recycled once, leaving usingList empty and the
            // pool holding each such child; children without T are skipped.
            usingList.Clear();
            pool.Clear();

            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                var item = parent.GetChild(i).GetComponent<T>();
                if (item != null) Recycle(item);
            }
        }
        public void ForEachUsing(System.Action<T> action)
        {
            foreach (var item in usingList)
            {
                action(item);
            }
        }
    }
}
