/*
 * Declares an attribute with no members that can be applied only to methods.
 */
using System;

namespace PrireLor.EditorExtend
{
    
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
       
    }
}
