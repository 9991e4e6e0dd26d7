/*
 * Creates and recycles component views, pooling them per concrete type. GetComponentView pops a
 * pooled view of type T, detaches it and shows it. With nothing pooled, it loads the component/
 * prefab named after the class, instantiates it and runs Init. RemoveComponentView hands views
 * created by a container's AddItem back to that container. Any other view is hidden, moved under
 * the inactive ComponentPool node and pushed on its type's stack. Init destroys every pooled view
 * and creates the pool node the first time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

//组件的创建和回收: HUD 提示等不在列表里的组件用完放回池里, 下次再用
public class ComponentManager
{
    public static readonly ComponentManager Ins = new ComponentManager();

    //组件预制体的目录
    private const string COMPONENT_PATH = "component/";
    private const string MASK = "mask";

    /// <summary>
    /// One stack per concrete type. Removal keys by GetType while lookup keys by typeof(T), so a
    /// derived view is never handed out for a request of its base type.
    /// </summary>
    private Dictionary<Type, Stack<BaseComponentView>> dicPool = new Dictionary<Type, Stack<BaseComponentView>>();
    /// <summary>
    /// Inactive, scene-persistent parent for pooled nodes, so they stay hidden and survive scene
    /// loads.
    /// </summary>
    private GameObject goPool;

    //清空池
    public void Init()
    {
        foreach (Stack<BaseComponentView> stack in dicPool.Values)
        {
            foreach (BaseComponentView view in stack)
            {
                view.panel.Dispose();
                Object.Destroy(view.go);
            }
        }
        dicPool.Clear();
        if (goPool == null)
        {
            goPool = new GameObject("ComponentPool");
            goPool.SetActive(false);
            Object.DontDestroyOnLoad(goPool);
        }
    }

    //取一个组件(池里有就用池里的), 调用者把它挂到要显示的地方
    public T GetComponentView<T>() where T : BaseComponentView, new()
    {
        Stack<BaseComponentView> stack;
        // A missing or empty stack falls through to building a new view.
        if (dicPool.TryGetValue(typeof(T), out stack) && stack.Count > 0)
        {
            T view = (T)stack.Pop();
            // Detached to the scene root; the caller parents it again where it should show.
            view.go.transform.parent = null;
            view.go.SetActive(true);
            return view;
        }
        T newView = new T();
        // The class name picks the prefab: a view class Foo loads component/Foo.
        newView.Init(new CPanel(CreateViewGo(typeof(T))));
        return newView;
    }

    //回收组件; AddItem创建的组件从它的容器里移除
    public void RemoveComponentView(BaseComponentView view)
    {
        if (view == null || view.go == null)
        {
            return;
        }
        // Container-owned views are removed by their container and never enter the pool.
        if (view.container != null)
        {
            view.container.RemoveItem(view);
            return;
        }
        // Pooling works even if Init was never called, because the pool node is created here on
        // demand.
        if (goPool == null)
        {
            Init();
        }
        view.go.SetActive(false);
        view.go.transform.parent = goPool.transform;
        Stack<BaseComponentView> stack;
        if (!dicPool.TryGetValue(view.GetType(), out stack))
        {
            stack = new Stack<BaseComponentView>();
            dicPool[view.GetType()] = stack;
        }
        // Stops the same view being pushed twice when it is removed again while already pooled;
        // GetComponentView would otherwise hand it out twice.
        if (!stack.Contains(view))
        {
            stack.Push(view);
        }
    }

    //组件的节点: 组件预制体(component/类名)的实例
    internal GameObject CreateViewGo(Type viewType)
    {
        return LoadManager.Ins.Instance(LoadManager.Ins.LoadGoMediator(COMPONENT_PATH + viewType.Name));
    }

    //界面的遮罩: 默认遮罩预制体的实例, 挂在界面下
    internal ComponentMaskView CreateMaskView(GameObject goWin)
    {
        // Uses a mask from the memory pool first and loads the default mask prefab only when none
        // is returned.
        GameObject goMask = Singleton<MemPoolManager>.Ins.GetDefaultMask();
        if (goMask == null)
        {
            goMask = LoadManager.Ins.Instance(LoadManager.Ins.LoadResourcesGo(PathUtil.GetPrefabDefaultPath(MASK)));
        }
        // Renamed so the node is called mask whichever source produced it.
        goMask.name = MASK;
        goMask.SetActive(true);
        UITool.AddChild(goMask.transform, goWin.transform);

        ComponentMaskView maskView = new ComponentMaskView();
        maskView.Init(new CPanel(goMask));
        return maskView;
    }
}
