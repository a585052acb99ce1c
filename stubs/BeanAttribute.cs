// Stand-in for the WComp container's BeanAttribute, which marks a class as a bean for the container.
using System;

namespace WComp.Beans
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BeanAttribute : Attribute
    {
        public string Category { get; set; }
    }
}
