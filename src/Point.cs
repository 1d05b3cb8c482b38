/*
 * Integer pair of x and y coordinates, both set by its constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public struct Point
{
    public int x;
    public int y;
    public Point(int px, int py)
    {
        x = px;
        y = py;
    }
}
