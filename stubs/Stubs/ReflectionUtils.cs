// Stand-in for Westwind.Utilities.ReflectionUtils of the maker's utility library, which is not used
// here, and for COM, which Mono on Linux doesn't have. A ProgId names a loaded .NET class by its full
// name, as a .NET class registered for COM gets it; the object is handed out behind a runtime
// callable wrapper over a small native IUnknown, so that Marshal.ReleaseComObject takes it.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Westwind.Utilities
{
    public static class ReflectionUtils
    {
        delegate int QueryInterfaceFunc(IntPtr self, ref Guid iid, out IntPtr result);
        delegate int RefCountFunc(IntPtr self);

        static readonly Guid IUnknownId = new Guid("00000000-0000-0000-C000-000000000046");
        static readonly QueryInterfaceFunc queryInterface = QueryInterface;
        static readonly RefCountFunc addRef = self => AddToCount(self, 1), release = self => AddToCount(self, -1);
        static readonly IntPtr vtable = Marshal.AllocHGlobal(3 * IntPtr.Size);
        static readonly ConditionalWeakTable<object, object> instances = new ConditionalWeakTable<object, object>();

        static ReflectionUtils()
        {
            Marshal.WriteIntPtr(vtable, Marshal.GetFunctionPointerForDelegate(queryInterface));
            Marshal.WriteIntPtr(vtable, IntPtr.Size, Marshal.GetFunctionPointerForDelegate(addRef));
            Marshal.WriteIntPtr(vtable, 2 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(release));
        }

        static int QueryInterface(IntPtr self, ref Guid iid, out IntPtr result)
        {
            result = iid == IUnknownId ? self : IntPtr.Zero;
            if (result == IntPtr.Zero)
                return unchecked((int) 0x80004002); // E_NOINTERFACE
            AddToCount(self, 1);
            return 0;
        }

        static int AddToCount(IntPtr self, int change)
        {
            lock (instances)
            {
                int count = Marshal.ReadInt32(self, IntPtr.Size) + change;
                Marshal.WriteInt32(self, IntPtr.Size, count);
                if (count == 0)
                    Marshal.FreeHGlobal(self);
                return count;
            }
        }

        public static object CreateComInstance(string progId)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(progId)).FirstOrDefault(t => t != null);
            if (type == null)
                return null;

            IntPtr unknown = Marshal.AllocHGlobal(IntPtr.Size + 4);
            Marshal.WriteIntPtr(unknown, vtable);
            Marshal.WriteInt32(unknown, IntPtr.Size, 1);
            object wrapper = Marshal.GetObjectForIUnknown(unknown);
            Marshal.Release(unknown);

            instances.Add(wrapper, Activator.CreateInstance(type));
            return wrapper;
        }

        public static object CallMethodCom(object instance, string method, params object[] parms)
        {
            object target = instances.TryGetValue(instance, out target) ? target : instance;
            return target.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, target, parms);
        }

        public static object GetPropertyCom(object instance, string property)
        {
            object target = instances.TryGetValue(instance, out target) ? target : instance;
            return target.GetType().InvokeMember(property, BindingFlags.GetProperty, null, target, null);
        }
    }
}
