/*
 * Shape kinds for 2D particles, plus an interface exposing a read-only 2D position.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Galrarel.Particle2D
{
    public enum Shape
    {
        Point, Rect, Circle
    }

    public interface IShape
    {
        Vector2 position { get; }
    }
}
