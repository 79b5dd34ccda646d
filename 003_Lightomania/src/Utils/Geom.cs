/*
 * Static geometry and physics helpers: angles, middle points, trajectory points counted in physics
 * steps, shot and rebound impulses, perpendicular offsets for building lines of a given width, and
 * rotation around a point. Pair holds two values of one type and Quaternion holds four; Pair is a
 * struct and Quaternion is a class.
 */
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using System;

namespace Lightomania.Utils {
  class Geom {

    private static readonly Random _random = new Random();

    public static double getAngle(Vector2 vector1, Vector2 vector2) {
      // Atan2 takes the X difference as its first argument, so vector1 (1,0) and vector2 (0,0)
      // give π/2.
      return Math.Atan2(vector1.X - vector2.X, vector1.Y - vector2.Y);
    }

    public static double normalizeAngle(double value) {
      value = value % (2 * Math.PI);
      if (value < 0) {
        // Maps the angle into [0, 2π): -π/2 becomes 3π/2.
        value += 2 * Math.PI;
      }

      return value;
    }

    public static Vector2 getMiddlePoint(Vector2 point1, Vector2 point2) {
      return point1 + (point2 - point1) / 2;
    }

    public static Vector2 getTrajectoryPoint(PhysicsWorld world, Vector2 startPosition, Vector2 startVelocity, float n) {
      float timeStep = world.timeStep;
      Vector2 stepVelocity = timeStep * startVelocity;
      Vector2 stepGravity = timeStep * timeStep * world.boxWorld.Gravity;

      // Position after n physics steps: p0 + n·dt·v + ½·n²·dt²·g. Gravity is converted from
      // physics-world units by fromBoxVector, and the start velocity is used as given.
      return startPosition + n * stepVelocity + 0.5f * (n * n) * world.fromBoxVector(stepGravity);
    }
    public static int getTrajectoryStep(PhysicsWorld world, Vector2 startPosition, Vector2 startVelocity, float distance, int n) {

      Vector2 endPosition = getTrajectoryPoint(world, startPosition, startVelocity, n);
      int step = 0;
      double tempLength = 0;

      // Walks forward from step n, adding up the lengths between consecutive trajectory points
      // until the sum is within 2 of distance. The first segment has zero length, and if no step
      // matches within 200 tries, n + 199 is returned.
      for (int i = 0; i < 200; i++)
      {
        step = n + i;
        Vector2 step1 = getTrajectoryPoint(world, startPosition, startVelocity, step);
        float supDist = Vector2.Distance(endPosition, step1);
        tempLength += supDist;
        endPosition = step1;
        if (Math.Abs(distance - tempLength) < 2) {
          break;
        }
      }
      
      return step;
    }
 
    public static Vector2 getImpulseToShot(Vector2 touchPosition, Vector2 bodyPosition, int maxDistance = 80, int pover = 4) {
      double angle = getAngle(touchPosition, bodyPosition);
      double distance = Vector2.Distance(bodyPosition, touchPosition);

      if (distance > maxDistance) {
        distance = maxDistance;
      }

      // Example: a touch 100 away is capped at 80 and multiplied by pover 4, giving an impulse of
      // length 320.
      distance *= pover;

      return new Vector2((float)(distance * Math.Cos(angle)), (float)(distance * Math.Sin(angle)));
    }

    public static Vector2 getReboundImpulse(Vector2 point1, Vector2 point2, float power = 500) {
      double angle = getAngle(point1, point2);
      return new Vector2((float)(power * Math.Cos(angle)), (float)(power * Math.Sin(angle)));
    }

    public static Vector2 getReboundAxis(Vector2 point1, Vector2 point2) {
      double angle = 3.0/2.0 * Math.PI - getAngle(point1, point2);
      return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
    }

    public static int randomNumber(int min, int max) {
      // The result is at least min and less than max.
      return _random.Next(min, max);
    }
    #region Line

    public static Pair<Vector2> GetOrthoPoints(Vector2 center, Vector2 start, Vector2 end, float width)
    {
      return GetOrthoPoints(center, end - start, width);
    }

    public static Pair<Vector2> GetOrthoPoints(Vector2 center, Vector2 direction, float width)
    {
      Vector2 v = Rotate90(direction);
      SetLength(ref v, width / 2f);
      // The two points lie width/2 on either side of center, perpendicular to direction.
      return new Pair<Vector2>(center   + v, center - v);
    }

    public static Quaternion<Vector2> GetOrthoPoints(Vector2 center, Vector2 start, Vector2 end, float width1, float width2)
    {
      return GetOrthoPoints(center, end - start, width1, width2);
    }

    public static Quaternion<Vector2> GetOrthoPoints(Vector2 center, Vector2 direction, float width1, float width2)
    {
      
      Vector2 v1 = Rotate90(direction);
      Vector2 v2 = v1;

      SetLength(ref v1, width1 / 2f);
      SetLength(ref v2, width2 / 2f);

      // Points are ordered along the perpendicular at -width2/2, -width1/2, +width1/2 and
      // +width2/2 from center.
      return new Quaternion<Vector2>(center - v2, center - v1, center + v1, center + v2);
    }

    public static Vector2 SetLength(ref Vector2 value, float length)
    {
      // Normalizes the caller's vector in place, then scales it; the result is also returned.
      value.Normalize();
      value = value * (float)length;
      return value;
    }

    public static Vector2 Rotate90(Vector2 point)
    {
      // (x, y) becomes (-y, x), so (1, 0) turns into (0, 1).
      float f = point.X;
      point.X = -point.Y;
      point.Y = f;
      return point;
    }
    
    public static Vector2 rotateAroundPoint(Vector2 point1, Vector2 point2, float rotation)
    {
      Vector2 rotate = new Vector2();
      // Rotates point1 about point2 by rotation radians: the point is shifted so point2 is the
      // origin, rotated, then shifted back.
      rotate.X = (float)(((point1.X - point2.X) * Math.Cos(rotation)) - (point1.Y - point2.Y) * Math.Sin(rotation));
      rotate.Y = (float)(((point1.X - point2.X) * Math.Sin(rotation)) + (point1.Y - point2.Y) * Math.Cos(rotation));
      
      return rotate + point2;
    }

    #endregion
  }

  public struct Pair<T>
  {
    public Pair(T first, T second)
    {
      this.first = first;
      this.second = second;
    }

    public T first;
    public T second;
  }

  class Quaternion<T>
  {
    public Quaternion(T first, T second, T third, T fourth)
    {
      this.first = first;
      this.second = second;
      this.third = third;
      this.fourth = fourth;
    }

    public T first;
    public T second;
    public T third;
    public T fourth;

    public T objectAtIndex(int i)
    {
      // Indices 0 to 3 map to first through fourth; any other index returns default(T).
      T t = default(T);
      switch (i)
      {
        case 0:
          t = first;
          break;
        case 1:
          t = second;
          break;
        case 2:
          t = third;
          break;
        case 3:
          t = fourth;
          break;
      }

      return t;
    }
  }
}
