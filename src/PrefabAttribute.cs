/*
 * Class attribute that carries an optional name, empty with the parameterless constructor. It is
 * limited to one per class and is inherited by subclasses.
 */
using System;


[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public class PrefabAttribute : Attribute
{
    private string _name;

    public PrefabAttribute()
    {
        _name = String.Empty;
    }

    public PrefabAttribute(string name)
    {
        _name = name;
    }

    public string Name
    {
        get
        {
            return _name;
        }
    }
}
