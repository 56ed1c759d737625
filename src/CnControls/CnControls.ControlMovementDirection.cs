/*
 * Movement axis flags, where Both is 3, the bitwise OR of Horizontal 1 and Vertical 2.
 */
using System;

namespace CnControls
{
  [Flags]
  public enum ControlMovementDirection
  {
    Horizontal = 1,
    Vertical = 2,
    Both = 3,
  }
}
