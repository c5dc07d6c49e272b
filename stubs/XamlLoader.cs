// Stand-in for Silverlight's XAML reader: builds a view from the XAML embedded in the app.
// Elements of the default namespace are the stand-in's System.Windows.* types, a clr-namespace
// prefix names its namespace. x:Name enters the view's name scope; an attribute that names an
// event is bound to the view's method of that name; one that names a property of a simple type is
// set; markup extensions, attached attributes and anything else are left alone.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] ContentProperties = { "Children", "Items", "Buttons", "States", "Storyboard", "Content" };

        /// <summary>
        /// Silverlight's Application.LoadComponent is given a relative Uri to the XAML and reports
        /// bad markup as XamlParseException, while this stub looks the resource up by name in the
        /// component's own assembly and throws InvalidOperationException.
        /// </summary>
        public static void Load(object component, string resourceName)
        {
            Fill(component, Read(component.GetType().Assembly, resourceName), component);
        }

        /// <summary>The class whose view is the named XAML resource, or null.</summary>
        public static Type ClassOf(Assembly assembly, string resourceName)
        {
            if (!assembly.GetManifestResourceNames().Contains(resourceName)) return null;
            var cls = (string)Read(assembly, resourceName).Attribute(X + "Class");
            return cls == null ? null : assembly.GetType(cls);
        }

        private static XElement Read(Assembly assembly, string resourceName)
        {
            using var stream = assembly.GetManifestResourceStream(resourceName)
                ?? throw new InvalidOperationException("No XAML resource " + resourceName);
            return XElement.Load(stream);
        }

        private static object Build(XElement element, object component)
        {
            var obj = Activator.CreateInstance(Resolve(element.Name, component)
                ?? throw new InvalidOperationException("The stand-in has no element type " + element.Name.LocalName));
            Fill(obj, element, component);
            return obj;
        }

        private static void Fill(object obj, XElement element, object component)
        {
            var type = obj.GetType();
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                if (attribute.IsNamespaceDeclaration || name.Contains('.') || attribute.Value.StartsWith("{")) continue;
                if (attribute.Name.Namespace == X)
                {
                    if (name != "Name") continue;
                    type.GetProperty("Name")?.SetValue(obj, attribute.Value);
                    if (component is FrameworkElement scope) scope.NameScope[attribute.Value] = obj;
                }
                else if (type.GetEvent(name) is EventInfo ev)
                {
                    var handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?? throw new InvalidOperationException(component.GetType().Name + " has no handler " + attribute.Value);
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, component, handler));
                }
                else if (type.GetProperty(name) is PropertyInfo property && property.CanWrite && TryConvert(attribute.Value, property.PropertyType, out var value))
                    property.SetValue(obj, value);
            }

            foreach (var child in element.Elements())
            {
                var local = child.Name.LocalName;
                int dot = local.IndexOf('.');
                if (dot < 0)
                {
                    AddContent(obj, Build(child, component));
                    continue;
                }
                var property = type.GetProperty(local.Substring(dot + 1));
                var list = property?.GetValue(obj) as IList;
                if (property == null)
                    list = Resolve(child.Name.Namespace + local.Substring(0, dot), component)?
                        .GetMethod("Get" + local.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static)?.Invoke(null, new[] { obj }) as IList;
                foreach (var item in child.Elements())
                {
                    if (property?.GetValue(obj) is ResourceDictionary resources)
                        resources[(string)item.Attribute(X + "Key") ?? (string)item.Attribute(X + "Name")] = Build(item, component);
                    else if (list != null)
                        list.Add(Build(item, component));
                    else if (property != null && property.CanWrite)
                        property.SetValue(obj, Build(item, component));
                }
            }
        }

        private static void AddContent(object parent, object child)
        {
            // Silverlight takes an element's content property from the ContentPropertyAttribute on
            // its type, while this stub uses the first name in a fixed list that the type has, so
            // a type with none of those names throws here.
            var property = ContentProperties.Select(parent.GetType().GetProperty).FirstOrDefault(p => p != null)
                ?? throw new InvalidOperationException(parent.GetType().Name + " takes no child elements");
            if (property.GetValue(parent) is IList list) list.Add(child);
            else property.SetValue(parent, child);
        }

        private static Type Resolve(XName name, object component)
        {
            var types = typeof(XamlLoader).Assembly.GetExportedTypes().Concat(component.GetType().Assembly.GetExportedTypes());
            if (!name.NamespaceName.StartsWith("clr-namespace:"))
                return types.FirstOrDefault(t => t.Name == name.LocalName && t.Namespace.StartsWith("System.Windows"));
            var ns = name.NamespaceName.Substring(14).Split(';')[0];
            return types.FirstOrDefault(t => t.Name == name.LocalName && t.Namespace == ns);
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            value = type == typeof(string) || type == typeof(object) ? text
                : type.IsEnum ? Enum.Parse(type, text)
                : type.IsPrimitive ? Convert.ChangeType(text, type, CultureInfo.InvariantCulture)
                : null;
            return value != null;
        }
    }
}
