/*
 * Declares a read-only Version string that implementers expose.
 */
using System;

namespace QuadaRo.Interfaces
{
    public interface IScreen
    {
        String Version { get; }
    }
}
