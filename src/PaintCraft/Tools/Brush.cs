/*
 * Defines a brush asset holding a filter list with a start filter, plus minimum and base sizes,
 * and a serializable pair of property type and float value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PaintCraft.Tools
{
    [CreateAssetMenu(menuName = "PaintCraft/Brush")]
    public class Brush:ScriptableObject
    {
        [NodeInspector.Graph("StartFilter")]
        public List<IFilter> Filters;
        public IFilter StartFilter;
        
        public Vector2 MinSize = Vector2.one;
        public Vector2 BaseSize = new Vector2(100f, 100f);
    }

    [Serializable]
    public class BrushFloatProperty
    {
        public BrushPropertyType PropertyType;
        public float Value;
    }
}
