/*
 * Declares two parameterless, void callback signatures for spline notifications.
 */
namespace Dreamteck.Splines
{
    public delegate void EmptySplineHandler();

    public delegate void SplineReachHandler();
}
