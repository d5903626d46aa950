// Stands in for the Windows Phone platform: its XAML reader. What the stand-in has no member for
// (layout, styles, resources, attached properties) is passed over: there is no renderer.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // A XAML file that the assembly embeds under its file name.
        internal static XElement Read(Assembly assembly, string name)
        {
            return XElement.Load(assembly.GetManifestResourceStream(name));
        }

        // Reads "/Assembly;component/File.xaml" into the component.
        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Fill(component, Read(Assembly.Load(parts[0]), parts[1]), component);
        }

        private static void Fill(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.Name == X + "Name" && root is FrameworkElement)
                    ((FrameworkElement)root).names[attribute.Value] = target;
                else if (attribute.Name.Namespace == XNamespace.None)
                    Set(target, attribute.Name.LocalName, attribute.Value, root);
            }
            foreach (XElement child in element.Elements())
            {
                // A property element (Owner.Property) fills that list; content goes into Children or Content.
                string name = child.Name.LocalName;
                bool propertyElement = name.Contains('.');
                PropertyInfo list = target.GetType().GetProperty(propertyElement ? name.Substring(name.IndexOf('.') + 1) : "Children");
                foreach (XElement item in propertyElement ? child.Elements() : new XElement[] { child })
                {
                    object value = Create(item, root);
                    if (value != null && list != null)
                        ((IList)list.GetValue(target)).Add(value);
                    else if (value != null && !propertyElement)
                        target.GetType().GetProperty("Content").SetValue(target, value);
                }
            }
        }

        // A control, or a type of clr-namespace:Namespace;assembly=Assembly.
        private static object Create(XElement element, object root)
        {
            string ns = element.Name.NamespaceName;
            Type type = null;
            if (ns == "http://schemas.microsoft.com/winfx/2006/xaml/presentation")
                type = typeof(Xaml).Assembly.GetType("System.Windows.Controls." + element.Name.LocalName);
            else if (ns.StartsWith("clr-namespace:"))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(";assembly=");
                type = Assembly.Load(parts[1]).GetType(parts[0] + "." + element.Name.LocalName);
            }
            if (type == null)
                return null;
            object value = Activator.CreateInstance(type);
            Fill(value, element, root);
            return value;
        }

        // An event is hooked to the root's method of that name; a property takes the converted text.
        private static void Set(object target, string name, string text, object root)
        {
            EventInfo info = target.GetType().GetEvent(name);
            PropertyInfo property = target.GetType().GetProperty(name);
            if (info != null)
            {
                MethodInfo method = root.GetType().GetMethod(text, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                info.AddEventHandler(target, method.CreateDelegate(info.EventHandlerType, root));
            }
            else if (property != null && property.CanWrite)
            {
                Type type = property.PropertyType == typeof(object) ? typeof(string) : property.PropertyType;
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
            }
        }
    }
}
