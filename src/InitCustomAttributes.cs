/*
 * Scans the public types of the assembly that defines BindPrefab and, for each type carrying a
 * BindPrefab attribute, passes its path and type to BindUtil.Bind.
 */
using System;
using System.Reflection;
using UnityEngine;

public class InitCustomAttributes
{
    public void Init()
    {
        var myType = typeof(BindPrefab);
        var mAssembly = Assembly.GetAssembly(myType);
        var types = mAssembly.GetExportedTypes();
        foreach (var item in types)
        {
            var attrs = Attribute.GetCustomAttributes(item, true);
            foreach (var att in attrs)
            {
                if (att is BindPrefab)
                {
                    BindUtil.Bind((att as BindPrefab).Path, item);
                }
            }
        }
    }
}
