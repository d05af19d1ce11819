/*
 * Defines one serializable shared-variable type per value kind, each a thin SharedVariable<T>
 * subclass with a conversion operator from T. Every operator builds a new wrapper, so assigning a
 * raw value to a variable of the wrapper type replaces that reference rather than changing a
 * wrapper already held elsewhere. Most operators write mValue directly; SharedFloat and
 * SharedLayerMask go through Value instead, and SharedBehaviour and SharedObject need an explicit
 * cast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{  
    [Serializable]
    public class SharedAnimationCurve : SharedVariable<AnimationCurve>
    {
        public static implicit operator SharedAnimationCurve(AnimationCurve value) { return new SharedAnimationCurve { mValue = value }; }
    }

    [Serializable]
    public class SharedBehaviour : SharedVariable<Behaviour>
    {
        /// <summary>
        /// Explicit, so a Behaviour must be written as (SharedBehaviour)value; passing it where a
        /// SharedBehaviour is expected without the cast does not compile.
        /// </summary>
        public static explicit operator SharedBehaviour(Behaviour value) { return new SharedBehaviour { mValue = value }; }
    }

    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
        /// <summary>
        /// Implicit, so a plain literal such as true can be assigned wherever a SharedBool is
        /// expected, producing a fresh wrapper each time.
        /// </summary>
        public static implicit operator SharedBool(bool value) { return new SharedBool { mValue = value }; }
    }

    [Serializable]
    public class SharedCollider : SharedVariable<Collider>
    {
        public static implicit operator SharedCollider(Collider value) { return new SharedCollider { mValue = value }; }
    }

    [Serializable]
    public class SharedColor : SharedVariable<Color>
    {
        public static implicit operator SharedColor(Color value) { return new SharedColor { mValue = value }; }
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        /// <summary>
        /// Sets through the Value property rather than mValue, unlike most siblings here, so
        /// whatever that property's setter does runs on conversion.
        /// </summary>
        public static implicit operator SharedFloat(float value) { return new SharedFloat { Value = value }; }
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public static implicit operator SharedGameObject(GameObject value) { return new SharedGameObject { mValue = value }; }
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        /// <summary>
        /// Converting null still yields a non-null wrapper, since a new instance is created
        /// unconditionally; the same holds for every operator here.
        /// </summary>
        public static implicit operator SharedGameObjectList(List<GameObject> value) { return new SharedGameObjectList { mValue = value }; }
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) { return new SharedInt { mValue = value }; }
    }

    [Serializable]
    public class SharedLayerMask : SharedVariable<LayerMask>
    {
        /// <summary>
        /// Like SharedFloat, this goes through Value instead of writing mValue.
        /// </summary>
        public static implicit operator SharedLayerMask(LayerMask value) { return new SharedLayerMask { Value = value }; }
    }

    [Serializable]
    public class SharedMaterial : SharedVariable<Material>
    {
        public static implicit operator SharedMaterial(Material value) { return new SharedMaterial { mValue = value }; }
    }

    [Serializable]
    public class SharedObject : SharedVariable<UnityEngine.Object>
    {
        /// <summary>
        /// Explicit like SharedBehaviour, so code must cast, e.g. (SharedObject)someAsset, to get
        /// the wrapper.
        /// </summary>
        public static explicit operator SharedObject(UnityEngine.Object value) { return new SharedObject { mValue = value }; }
    }

    [Serializable]
    public class SharedObjectList : SharedVariable<List<UnityEngine.Object>>
    {
        public static implicit operator SharedObjectList(List<UnityEngine.Object> value) { return new SharedObjectList { mValue = value }; }
    }

    [Serializable]
    public class SharedQuaternion : SharedVariable<Quaternion>
    {
        public static implicit operator SharedQuaternion(Quaternion value) { return new SharedQuaternion { mValue = value }; }
    }

    [Serializable]
    public class SharedRect : SharedVariable<Rect>
    {
        public static implicit operator SharedRect(Rect value) { return new SharedRect { mValue = value }; }
    }

    [Serializable]
    public class SharedString : SharedVariable<string>
    {
        public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; }
    }

    [Serializable]
    public class SharedTransform : SharedVariable<Transform>
    {
        public static implicit operator SharedTransform(Transform value) { return new SharedTransform { mValue = value }; }
    }

    [Serializable]
    public class SharedTransformList : SharedVariable<List<Transform>>
    {
        public static implicit operator SharedTransformList(List<Transform> value) { return new SharedTransformList { mValue = value }; }
    }

    [Serializable]
    public class SharedUInt : SharedVariable<uint>
    {
        public static implicit operator SharedUInt(uint value) { return new SharedUInt { mValue = value }; }
    }

    [Serializable]
    public class SharedVector2 : SharedVariable<Vector2>
    {
        public static implicit operator SharedVector2(Vector2 value) { return new SharedVector2 { mValue = value }; }
    }

    [Serializable]
    public class SharedVector2Int : SharedVariable<Vector2Int>
    {
        public static implicit operator SharedVector2Int(Vector2Int value) { return new SharedVector2Int { mValue = value }; }
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        /// <summary>
        /// Vector3 is a struct, so the wrapper gets its own copy and later changes to the source
        /// vector do not reach it.
        /// </summary>
        public static implicit operator SharedVector3(Vector3 value) { return new SharedVector3 { mValue = value }; }
    }

    [Serializable]
    public class SharedVector3Int : SharedVariable<Vector3Int>
    {
        public static implicit operator SharedVector3Int(Vector3Int value) { return new SharedVector3Int { mValue = value }; }
    }
}
