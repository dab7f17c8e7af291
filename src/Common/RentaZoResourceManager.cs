using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace RentaZo.Common
{
    /// <summary>
    /// Gives the texts of an assembly's string table, the embedded resource
    /// ASSEMBLYNAME.Strings.resources.
    /// </summary>
    public class RentaZoResourceManager
    {
        public static readonly RentaZoResourceManager Instance = new RentaZoResourceManager();

        private Dictionary<Assembly, ResourceManager> managers = new Dictionary<Assembly, ResourceManager>();

        /// <returns>The text for the key, or null when the table holds no such key.</returns>
        public string GetString(Assembly assembly, string key)
        {
            ResourceManager manager;
            lock (managers)
            {
                if (!managers.TryGetValue(assembly, out manager))
                {
                    manager = new ResourceManager(assembly.GetName().Name + ".Strings", assembly);
                    managers.Add(assembly, manager);
                }
            }
            return manager.GetString(key);
        }
    }
}
