/*
 * Reports an algorithm's identity by reflecting over the assembly that defines the passed object's
 * runtime type, not over the object itself. As a result, all algorithm classes in one assembly
 * report the same name, description, version and references. The methods keep no state and may be
 * called in any order.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Algorithms.Adapters.Common
{

public static class AlgorithmInfo
{
    public static string FullName(object algorithm)
    {
        // returns the assembly display name, which joins the simple name, version, culture and
        // public key token
        return algorithm.GetType().Assembly.GetName().FullName;
    }

    public static string Name(object algorithm)
    {
        // algorithm name is product assembly name
        System.Reflection.Assembly asm = algorithm.GetType().Assembly;
        // the assembly must carry an AssemblyProduct attribute, otherwise the cast yields null and
        // reading Product throws
        System.Reflection.AssemblyProductAttribute product = (System.Reflection.AssemblyProductAttribute)
            Attribute.GetCustomAttribute(asm, typeof(System.Reflection.AssemblyProductAttribute));
        return product.Product.ToString();
    }

    public static string Description(object algorithm)
    {
        // algorithm description comes from the assembly description
        System.Reflection.Assembly asm = algorithm.GetType().Assembly;
        // as in Name, a missing AssemblyDescription attribute leaves this null and the return line
        // throws
        System.Reflection.AssemblyDescriptionAttribute description = (System.Reflection.AssemblyDescriptionAttribute)
            Attribute.GetCustomAttribute(asm, typeof(System.Reflection.AssemblyDescriptionAttribute));
        return description.Description;
    }

    public static string Version(object algorithm)
    {
        // version and assembly version number are the same
        return algorithm.GetType().Assembly.GetName().Version.ToString();
    }

    public static List<string[]> ReferencedAssemblies(object algorithm)
    {
        List<string[]> referencedAssemblies = new List<string[]>();

        System.Reflection.AssemblyName[] assemblyNames = algorithm.GetType().Assembly.GetReferencedAssemblies();
        if (assemblyNames != null)
            for (int i = 0; i < assemblyNames.Length; i++)
            {
                string[] temp = new string[2];
                temp[0] = assemblyNames[i].Name.ToString();
                temp[1] = assemblyNames[i].Version.ToString();
                referencedAssemblies.Add(temp);
            }

        return referencedAssemblies;
    }
}
}
