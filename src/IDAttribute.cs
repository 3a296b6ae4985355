using System;

/// <summary>
/// Marks a serialized field with the id of the data it holds: a name and the type that owns it.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class IDAttribute : Attribute
{
    public readonly string Name;
    public readonly Type OwnerType;

    public IDAttribute(string name, Type ownerType)
    {
        Name = name;
        OwnerType = ownerType;
    }
}
