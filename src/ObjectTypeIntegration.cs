/*
 * Holds a display name for one object type and whether system objects of that type are accepted.
 * The one-argument constructor rejects system objects by default.
 */
namespace RedGate.SQLDoc.SSMSIntegration
{
    internal class ObjectTypeIntegration
    {
        public ObjectTypeIntegration(string name, bool allowSystem)
        {
            Name = name;
            AllowSystem = allowSystem;
        }

        public ObjectTypeIntegration(string name) : this(name, false)
        {
        }

        internal string Name { get; set; }
        internal bool AllowSystem { get; set; }
    }
}
