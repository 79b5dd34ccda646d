/*
 * Declares a class with no base type and no members.
 */
namespace Lightomania.Location.Elements.Joints.Prismatic
{
    class TouchPrismaticProcessor
    {
    }
}
