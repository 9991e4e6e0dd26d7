// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime, .Tasks): task base classes, and a BehaviorTree component that runs the tasks of its ExternalBehavior each frame while enabled.
//
// The task graph: an ExternalBehavior (in Unity a serialized asset) holds branches, each an ordered list of task
// types, built with ExternalBehavior.AddBranch(typeof(ACondition), typeof(AnAction), ...) or read by Resources.Load
// from a text file: a line a branch, its task types' names (BehaviorDesigner.Runtime.Tasks) in order; # begins a
// comment. A tree given an ExternalBehavior makes its own instance of every task (each task's public fields that name
// another task type are wired to the task of that type in its own branch, else the tree's first, as the editor links
// them) and, while enabled, runs them each frame:
// the root tries the branches in order (a selector); a branch runs its tasks in order (a sequence): OnStart when a
// task is entered, then OnUpdate; Failure ends the branch and the next is tried, Success goes on to the next task,
// Running resumes that task (OnUpdate only) next frame. When the root finishes it starts again next frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running,
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TaskCategoryAttribute : Attribute
    {
        // the folder the editor lists the task under
        private readonly string mCategory;

        public TaskCategoryAttribute(string category)
        {
            mCategory = category;
        }
    }

    public abstract class Task
    {
        // The tree this task runs in.
        public Behavior Owner { get; internal set; }

        // Called each time the task is entered.
        public virtual void OnStart()
        {
        }

        // Called each frame the task runs.
        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }

    // A task that does something.
    public abstract class Action : Task
    {
    }

    // A task that checks something: Success or Failure.
    public abstract class Conditional : Task
    {
    }
}

namespace BehaviorDesigner.Runtime
{
    // A task graph (see the top of this file).
    public class ExternalBehavior : ScriptableObject
    {
        internal readonly List<Type[]> branches = new List<Type[]>();

        protected override void FromText(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string[] names = line.Split('#')[0].Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length == 0)
                {
                    continue;
                }
                Type[] types = new Type[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        types[i] = types[i] ?? a.GetType("BehaviorDesigner.Runtime.Tasks." + names[i]);
                    }
                    if (types[i] == null)
                    {
                        throw new ArgumentException(names[i] + " is not a task type");
                    }
                }
                AddBranch(types);
            }
        }

        // Adds a branch: its tasks, run in order.
        public ExternalBehavior AddBranch(params Type[] taskTypes)
        {
            foreach (Type t in taskTypes)
            {
                if (!typeof(Task).IsAssignableFrom(t) || t.IsAbstract)
                {
                    throw new ArgumentException(t + " is not a task type");
                }
            }
            branches.Add(taskTypes);
            return this;
        }
    }

    // The component that owns and runs a task graph.
    public abstract class Behavior : MonoBehaviour
    {
        private ExternalBehavior mExternal;
        private List<Task[]> mBranches = new List<Task[]>();
        private bool mRunning;
        private bool mPaused;
        private int mBranch = -1;
        private int mTask = -1;

        // Start the tree when the component starts.
        public bool StartWhenEnabled { get; set; } = true;

        // When the component is disabled: pause (true) or stop (false) the tree.
        public bool PauseWhenDisabled { get; set; }

        // Setting it gives the tree fresh instances of the graph's tasks.
        public ExternalBehavior ExternalBehavior
        {
            get { return mExternal; }
            set
            {
                mExternal = value;
                mBranches = new List<Task[]>();
                mBranch = -1;
                mTask = -1;
                if (value == null)
                {
                    return;
                }
                List<Task> all = new List<Task>();
                foreach (Type[] types in value.branches)
                {
                    Task[] branch = new Task[types.Length];
                    for (int i = 0; i < types.Length; i++)
                    {
                        branch[i] = (Task)Activator.CreateInstance(types[i]);
                        branch[i].Owner = this;
                        all.Add(branch[i]);
                    }
                    mBranches.Add(branch);
                }
                foreach (Task[] branch in mBranches)
                {
                    foreach (Task task in branch)
                    {
                        Wire(task, branch, all);
                    }
                }
            }
        }

        private static void Wire(Task task, Task[] branch, List<Task> all)
        {
            foreach (FieldInfo f in task.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(Task).IsAssignableFrom(f.FieldType) || f.GetValue(task) != null)
                {
                    continue;
                }
                Predicate<Task> fits = other => other != task && f.FieldType.IsInstanceOfType(other);
                f.SetValue(task, Array.Find(branch, fits) ?? all.Find(fits));
            }
        }

        // The tree's first task of type T, or null.
        public T FindTask<T>() where T : Task
        {
            foreach (Task[] branch in mBranches)
            {
                foreach (Task task in branch)
                {
                    T t = task as T;
                    if (t != null)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // Starts the tree, or resumes it if paused. Does nothing if it is running.
        public void EnableBehavior()
        {
            mRunning = true;
            mPaused = false;
        }

        // Stops the tree; pause keeps its place for EnableBehavior to resume.
        public void DisableBehavior(bool pause)
        {
            if (!mRunning)
            {
                return;
            }
            mRunning = false;
            mPaused = pause;
            if (!pause)
            {
                mBranch = -1;
                mTask = -1;
            }
        }

        protected virtual void Start()
        {
            if (StartWhenEnabled && !mPaused)
            {
                EnableBehavior();
            }
        }

        protected virtual void OnDisable()
        {
            DisableBehavior(PauseWhenDisabled);
        }

        /// <summary>
        /// This component ticks its own tree from Update. Behavior Designer instead ticks every
        /// tree from its BehaviorManager.
        /// </summary>
        protected virtual void Update()
        {
            if (!mRunning || mBranches.Count == 0)
            {
                return;
            }
            // With no saved place, the walk starts again from the first branch, so a finished tree
            // restarts on the next frame. Behavior Designer stops a finished tree unless
            // RestartWhenComplete is set.
            int b = mBranch >= 0 ? mBranch : 0;
            int i = mBranch >= 0 ? mTask : 0;
            bool resume = mBranch >= 0;
            mBranch = -1;
            mTask = -1;
            for (; b < mBranches.Count; b++, i = 0)
            {
                Task[] branch = mBranches[b];
                bool failed = false;
                for (; i < branch.Length; i++)
                {
                    Task task = branch[i];
                    if (!resume)
                    {
                        task.OnStart();
                    }
                    resume = false;
                    TaskStatus status = task.OnUpdate();
                    if (!mRunning)
                    {
                        // the task disabled the tree
                        return;
                    }
                    if (status == TaskStatus.Running)
                    {
                        mBranch = b;
                        mTask = i;
                        return;
                    }
                    if (status == TaskStatus.Failure)
                    {
                        failed = true;
                        break;
                    }
                }
                if (!failed)
                {
                    // the selector succeeded
                    return;
                }
            }
        }
    }

    // A behaviour tree component.
    public class BehaviorTree : Behavior
    {
    }
}
