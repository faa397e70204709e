/*
 * Plain holder for a name, a component type and a description, with no logic of its own.
 */
using System;

namespace Syrinex.Install
{
    public class HostProcess
    {
        private string name;
        private ComponentTypes type;
        private string description;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public ComponentTypes Type
        {
            get { return type; }
            set { type = value; }
        }
        
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
