/*
 * Guard extensions on any object: the initialization checks throw a plain Exception on null or
 * non-null, and assertNotNull throws NullReferenceException, optionally with a message.
 */
using System;
namespace RallaTo.Common.Utils
{
	public static class AssertUtil
	{
		public static void assertIsInitialized(this object value)
		{
			if (value == null)
			{
				throw new Exception("Object is not initialized");
			}
		}
		public static void assertNotInitialized(this object value)
		{
			if (value != null)
			{
				throw new Exception("Object is already initialized");
			}
		}
		public static void assertNotNull(this object value)
		{
			if (value == null)
			{
				throw new NullReferenceException();
			}
		}
		public static void assertNotNull(this object value, string message)
		{
			if (value == null)
			{
				throw new NullReferenceException(message);
			}
		}
	}
}
