// Stand-in for Behavior Designer's runtime, a third-party Unity package no registry serves: shared
// variables, the tree component with its named variables, and a runner that plays the tree's tasks
// as one sequence. Written for this project from what src/ calls.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    [Serializable]
    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] protected T mValue;

        public T Value { get { return mValue; } set { mValue = value; } }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (T)value; }
    }

    /// <summary>
    /// A tree: the variables and tasks its scene gives it. Each frame the current task runs; it gets
    /// OnStart when it begins and OnEnd when OnUpdate returns anything but Running. Then the next
    /// task begins on the next frame; a Failure, or the end of the list, starts the list again.
    /// </summary>
    public class Behavior : MonoBehaviour
    {
        [SerializeField] List<string> m_variableNames = new List<string>();
        [SerializeField] List<SharedVariable> m_variables = new List<SharedVariable>();
        public List<Task> tasks = new List<Task>();

        int m_current;
        bool m_taskStarted;

        public void SetVariable(string name, SharedVariable item)
        {
            int index = m_variableNames.IndexOf(name);
            if (index < 0)
            {
                m_variableNames.Add(name);
                m_variables.Add(item);
            }
            else
            {
                m_variables[index] = item;
            }
        }

        public SharedVariable GetVariable(string name)
        {
            int index = m_variableNames.IndexOf(name);
            return index < 0 ? null : m_variables[index];
        }

        public void SetVariableValue(string name, object value)
        {
            GetVariable(name).SetValue(value);
        }

        void Update()
        {
            if (tasks.Count == 0) return;
            Task task = tasks[m_current];
            task.owner = this;
            if (!m_taskStarted)
            {
                m_taskStarted = true;
                task.OnStart();
            }
            TaskStatus status = task.OnUpdate();
            if (status == TaskStatus.Running) return;
            task.OnEnd();
            m_taskStarted = false;
            m_current = status == TaskStatus.Failure || m_current + 1 == tasks.Count ? 0 : m_current + 1;
        }
    }

    public class ExternalBehavior : ScriptableObject
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive, Failure, Success, Running
    }

    [Serializable]
    public abstract class Task
    {
        [NonSerialized] internal Behavior owner;

        public GameObject gameObject { get { return owner.gameObject; } }
        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
    }

    [Serializable]
    public abstract class Action : Task
    {
    }

    [Serializable]
    public abstract class Conditional : Task
    {
    }

    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
        }
    }
}
