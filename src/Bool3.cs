/*
 * A serializable triple of flags, one for each axis.
 */
using System;

[Serializable] public struct Bool3
{
    public bool X;
    public bool Y;
    public bool Z;

    public Bool3 (bool x, bool y, bool z)
    {
        this.X = x;
        this.Y = y;
        this.Z = z;
    }
}
