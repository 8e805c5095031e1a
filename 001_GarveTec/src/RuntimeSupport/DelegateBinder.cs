/*
 * Fills static delegate fields by resolving metadata tokens in the assembly's manifest module.
 */
using System;
using System.Reflection;

namespace RuntimeSupport
{
  internal class DelegateBinder
  {
    internal static Module manifestModule;

    /// <summary>
    /// Each field's method token is its own token plus a constant; fields must be static, since
    /// SetValue receives null.
    /// </summary>
    internal static void BindDelegateFields(int typeToken)
    {
      Type delegateType = manifestModule.ResolveType(33554432 + typeToken);
      FieldInfo[] fields = delegateType.GetFields();
      for (int index = 0; index < fields.Length; index++)
      {
        FieldInfo field = fields[index];
        MethodInfo method = (MethodInfo)manifestModule.ResolveMethod(field.MetadataToken + 100663296);
        field.SetValue(null, Delegate.CreateDelegate(delegateType, method));
      }
    }

    public DelegateBinder()
    {
    }

    static DelegateBinder()
    {
      manifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
    }

    internal delegate void ObjectCallback(object o);
  }
}
