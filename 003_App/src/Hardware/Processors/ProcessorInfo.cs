/*
 * Holds one processor's description as private fields, each exposed by a public getter or a
 * property with a public get and an internal set, so only code in the same assembly can change the
 * values. Nothing is computed or checked: each setter stores its argument unchanged and each
 * getter returns the stored field. The constructor creates the health and voltage-info objects.
 * The uint fields start at zero and the strings and thread list start at null until their setters
 * run, so readers must allow for unset values.
 */
using System.Collections.Generic;

namespace Hardware.Processors
{
    public partial class ProcessorInfo
    {
        /// <summary>
        /// Read through GetCache and written through SetCache; holds whatever the last SetCache
        /// call passed.
        /// </summary>
        private ProcessorInfo.ProcessorCache cache;

        private ProcessorInfo.ProcessorCore core;

        private ProcessorInfo.ProcessorSocket socket;

        /// <summary>
        /// Stays 0 until SetArchitecture is called, so a 0 cannot be told apart from a value that
        /// was never set.
        /// </summary>
        private uint architecture;

        private uint numberOfCores;

        /// <summary>
        /// Kept separately from numberOfCores; nothing here ties the two counts together or checks
        /// one against the other.
        /// </summary>
        private uint numberOfLogicalProcessors;

        private uint l2CacheSize;

        private string manufacturer;

        private string caption;

        private string name;

        private string serialNumber;

        private uint stepping;

        private uint model;

        /// <summary>
        /// Like l2CacheSize, this is stored exactly as given, with no unit conversion.
        /// </summary>
        private uint l3CacheSize;

        private ProcessorInfo.ProcessorVoltage voltage;

        private ProcessorInfo.ProcessorStatus status;

        private ProcessorInfo.ProcessorAddressing addressing;

        private uint currentClockSpeed;

        /// <summary>
        /// Not clamped: SetLoadPercentage stores any uint, so 150 would be returned as 150.
        /// </summary>
        private uint loadPercentage;

        private uint maxClockSpeed;

        private uint addressWidth;

        /// <summary>
        /// Null until SetThreads runs, because the constructor does not create a list here.
        /// </summary>
        private System.Collections.Generic.IReadOnlyList<PiKOj6wupj8anYnmGPT.ThreadInfo> threads;

        /// <summary>
        /// Created in the constructor, so it starts non-null unless SetHealth later replaces it.
        /// </summary>
        private H62GXawtJhbLB8WCjgE.HealthInfo health;

        private mpJP6UwIqrQqp5ax5FK.VoltageInfo voltageInfo;

        private string version;

        public ProcessorInfo.ProcessorCache GetCache()
        {
            return this.cache;
        }

        /// <summary>
        /// Internal, so outside the assembly the cache value is read-only.
        /// </summary>
        internal void SetCache(ProcessorInfo.ProcessorCache value)
        {
            this.cache = value;
        }

        public ProcessorInfo.ProcessorCore GetCore()
        {
            return this.core;
        }

        internal void SetCore(ProcessorInfo.ProcessorCore value)
        {
            this.core = value;
        }

        public ProcessorInfo.ProcessorSocket GetSocket()
        {
            return this.socket;
        }

        internal void SetSocket(ProcessorInfo.ProcessorSocket value)
        {
            this.socket = value;
        }

        public uint GetArchitecture()
        {
            return this.architecture;
        }

        internal void SetArchitecture(uint value)
        {
            this.architecture = value;
        }

        public uint GetNumberOfCores()
        {
            return this.numberOfCores;
        }

        internal void SetNumberOfCores(uint value)
        {
            this.numberOfCores = value;
        }

        public uint GetNumberOfLogicalProcessors()
        {
            return this.numberOfLogicalProcessors;
        }

        internal void SetNumberOfLogicalProcessors(uint value)
        {
            this.numberOfLogicalProcessors = value;
        }

        public uint GetL2CacheSize()
        {
            return this.l2CacheSize;
        }

        internal void SetL2CacheSize(uint value)
        {
            this.l2CacheSize = value;
        }

        public string GetManufacturer()
        {
            return this.manufacturer;
        }

        internal void SetManufacturer(string value)
        {
            this.manufacturer = value;
        }

        /// <summary>
        /// One of the four members (with Name, Model and MaxClockSpeed) written as a property
        /// rather than a Get/Set pair; the setter is still internal.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }
            internal set
            {
                this.caption = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            internal set
            {
                this.name = value;
            }
        }

        public string GetSerialNumber()
        {
            return this.serialNumber;
        }

        internal void SetSerialNumber(string value)
        {
            this.serialNumber = value;
        }

        public uint GetStepping()
        {
            return this.stepping;
        }

        internal void SetStepping(uint value)
        {
            this.stepping = value;
        }

        /// <summary>
        /// Shares the internal-set rule of the Get/Set pairs; only the calling syntax differs.
        /// </summary>
        public uint Model
        {
            get
            {
                return this.model;
            }
            internal set
            {
                this.model = value;
            }
        }

        public uint GetL3CacheSize()
        {
            return this.l3CacheSize;
        }

        internal void SetL3CacheSize(uint value)
        {
            this.l3CacheSize = value;
        }

        public ProcessorInfo.ProcessorVoltage GetVoltage()
        {
            return this.voltage;
        }

        internal void SetVoltage(ProcessorInfo.ProcessorVoltage value)
        {
            this.voltage = value;
        }

        public ProcessorInfo.ProcessorStatus GetStatus()
        {
            return this.status;
        }

        internal void SetStatus(ProcessorInfo.ProcessorStatus value)
        {
            this.status = value;
        }

        public ProcessorInfo.ProcessorAddressing GetAddressing()
        {
            return this.addressing;
        }

        internal void SetAddressing(ProcessorInfo.ProcessorAddressing value)
        {
            this.addressing = value;
        }

        public uint GetCurrentClockSpeed()
        {
            return this.currentClockSpeed;
        }

        internal void SetCurrentClockSpeed(uint value)
        {
            this.currentClockSpeed = value;
        }

        public uint GetLoadPercentage()
        {
            return this.loadPercentage;
        }

        /// <summary>
        /// Stores the value with no range check; any range rule has to be applied by the caller.
        /// </summary>
        internal void SetLoadPercentage(uint value)
        {
            this.loadPercentage = value;
        }

        public uint MaxClockSpeed
        {
            get
            {
                return this.maxClockSpeed;
            }
            internal set
            {
                this.maxClockSpeed = value;
            }
        }

        public uint GetAddressWidth()
        {
            return this.addressWidth;
        }

        internal void SetAddressWidth(uint value)
        {
            this.addressWidth = value;
        }

        /// <summary>
        /// May return null if SetThreads was never called, so callers should check before
        /// enumerating.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<PiKOj6wupj8anYnmGPT.ThreadInfo> GetThreads()
        {
            return this.threads;
        }

        /// <summary>
        /// Stores the list reference itself rather than a copy, so later changes made through
        /// another reference to the same list are visible through GetThreads.
        /// </summary>
        internal void SetThreads(System.Collections.Generic.IReadOnlyList<PiKOj6wupj8anYnmGPT.ThreadInfo> value)
        {
            this.threads = value;
        }

        public H62GXawtJhbLB8WCjgE.HealthInfo GetHealth()
        {
            return this.health;
        }

        /// <summary>
        /// Passing null here replaces the object the constructor created, and GetHealth will then
        /// return null.
        /// </summary>
        internal void SetHealth(H62GXawtJhbLB8WCjgE.HealthInfo value)
        {
            this.health = value;
        }

        public mpJP6UwIqrQqp5ax5FK.VoltageInfo GetVoltageInfo()
        {
            return this.voltageInfo;
        }

        /// <summary>
        /// As with SetHealth, this overwrites the constructor's object, including with null.
        /// </summary>
        internal void SetVoltageInfo(mpJP6UwIqrQqp5ax5FK.VoltageInfo value)
        {
            this.voltageInfo = value;
        }

        public string GetVersion()
        {
            return this.version;
        }

        internal void SetVersion(string value)
        {
            this.version = value;
        }

        /// <summary>
        /// Only health and voltageInfo get objects here; every other field keeps its default until
        /// the matching setter or property is used.
        /// </summary>
        public ProcessorInfo()
        {
            // Created up front so GetHealth returns an object even on a freshly built instance.
            this.health = new H62GXawtJhbLB8WCjgE.HealthInfo();
            // Created the same way, so GetVoltageInfo on a new instance also returns an object
            // rather than null.
            this.voltageInfo = new mpJP6UwIqrQqp5ax5FK.VoltageInfo();
        }
    }
}
