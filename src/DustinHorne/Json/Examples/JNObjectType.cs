/*
 * Marks an example object as base class or subclass.
 */
namespace DustinHorne.Json.Examples
{
	public enum JNObjectType
	{
		BaseClass,
		SubClass
	}
}
