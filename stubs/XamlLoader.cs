// Stand-in for the phone's Silverlight XAML loader, behind Application.LoadComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Applies the root element of the XAML resource that uri names to component, and builds
        /// the elements under it.
        /// </summary>
        internal static void Load(object component, Uri uri)
        {
            string location = uri.OriginalString;
            int separator = location.IndexOf(";component/");
            Assembly assembly = Assembly.Load(location.Substring(1, separator - 1));
            XElement root;
            // The XAML is read from a manifest resource named by the path itself, not from the
            // assembly's .g.resources, where Silverlight looks it up.
            using (Stream xaml = assembly.GetManifestResourceStream(location.Substring(separator + 11)))
            {
                root = XDocument.Load(xaml).Root;
            }

            Dictionary<string, object> nameScope = new Dictionary<string, object>();
            if (component is FrameworkElement)
            {
                ((FrameworkElement)component).NameScope = nameScope;
            }
            Apply(component, root, component, nameScope);
        }

        private static void Apply(object target, XElement element, object component, Dictionary<string, object> nameScope)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    nameScope[attribute.Value] = target;
                    continue;
                }
                // Namespace declarations, x:Class and attached properties (Grid.Row) are passed over.
                if (attribute.Name.Namespace != XNamespace.None || name.Contains("."))
                {
                    continue;
                }

                EventInfo eventInfo = type.GetEvent(name);
                if (eventInfo != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, Methods);
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, handler));
                    continue;
                }

                // Markup extensions and values of types that no stand-in models are passed over.
                PropertyInfo property = type.GetProperty(name);
                if (property == null || !property.CanWrite || attribute.Value.StartsWith("{"))
                {
                    continue;
                }
                // Only string, object and enum properties are set. Attributes for other types,
                // such as sizes, are skipped, whereas Silverlight's parser converts them.
                if (property.PropertyType == typeof(string) || property.PropertyType == typeof(object))
                {
                    property.SetValue(target, attribute.Value, null);
                }
                else if (property.PropertyType.IsEnum)
                {
                    property.SetValue(target, Enum.Parse(property.PropertyType, attribute.Value), null);
                }
            }

            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains("."))
                {
                    // A property element: only a list property (ApplicationLifetimeObjects) is filled.
                    PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                    if (property != null && typeof(IList).IsAssignableFrom(property.PropertyType))
                    {
                        IList list = (IList)property.GetValue(target, null);
                        foreach (XElement item in child.Elements())
                        {
                            list.Add(Create(item, component, nameScope));
                        }
                    }
                    continue;
                }

                object created = Create(child, component, nameScope);
                PropertyInfo children = type.GetProperty("Children");
                if (children != null)
                {
                    ((IList)children.GetValue(target, null)).Add(created);
                }
                else
                {
                    type.GetProperty("Content").SetValue(target, created, null);
                }
            }
        }

        private static object Create(XElement element, object component, Dictionary<string, object> nameScope)
        {
            // The presentation namespace holds the controls; "clr-namespace:NS;assembly=..." names NS.
            string xmlns = element.Name.NamespaceName;
            string typeName = xmlns == Presentation.NamespaceName
                ? "System.Windows.Controls." + element.Name.LocalName
                : xmlns.Substring("clr-namespace:".Length).Split(';')[0] + "." + element.Name.LocalName;
            // A type found in no loaded assembly makes First throw InvalidOperationException here,
            // rather than the XAML parse error Silverlight raises.
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(typeName))
                .First(found => found != null);

            object created = Activator.CreateInstance(type);
            Apply(created, element, component, nameScope);
            return created;
        }
    }
}
