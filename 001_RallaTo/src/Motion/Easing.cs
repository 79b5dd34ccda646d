/*
 * An EasyFunction maps a double t to a double result, for use with motion code.
 */
namespace RallaTo.Motion
{
    public delegate double EasyFunction(double t);
}
