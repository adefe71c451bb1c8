/*
 * Reads and writes the simulation module's memory inside the game's own process through the
 * kernel32 process-memory calls. When physics starts, it finds the module's load address by name.
 * Read and Write then add each SimulationValue's offset to that address, while ReadAbsolute
 * follows a pointer that has already been read. SimulationValues holds fixed offsets, widths and
 * display tags that ControlProps, ReplayManager and SaveStateManager read through this class.
 * Print renders a value according to its tag and width.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PMod.Simulation {

    class SimulationMemory : SingletonMonoBehaviour<SimulationMemory> {
        
        // The module that runs the simulation
        const string SIMULATION_MODULE_NAME = "PS2KatamariSimulation.dll";

        // The base address of the current simulation module - from it, we can find PS2 simulation addresses
        IntPtr baseAddress;

        // https://www.pinvoke.net/default.aspx/kernel32.WriteProcessMemory
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, int nSize, out IntPtr lpNumberOfBytesWritten);

        // https://www.pinvoke.net/default.aspx/kernel32.ReadProcessMemory
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadProcessMemory(
            IntPtr hProcess,
            IntPtr lpBaseAddress,
            [Out] byte[] lpBuffer,
            int dwSize,
            out IntPtr lpNumberOfBytesRead);

        static EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

        /// <summary>
        /// The start handler is registered when the object is created, so the base address is
        /// refreshed at the start of every run.
        /// </summary>
        public SimulationMemory() {
            string className = this.GetType().ToString();
            eventBus.On(VOID_EVENT.GAME_PHYSICS_START, className, 0, AfterPhysicsStart);
        }

        /// <summary>
        /// Takes the first loaded module whose name matches; if none matches, baseAddress keeps
        /// whatever value it already had.
        /// </summary>
        void AfterPhysicsStart() {
            using Process currentProcess = Process.GetCurrentProcess();
            foreach (ProcessModule module in currentProcess.Modules) {
                if (module?.ModuleName == SIMULATION_MODULE_NAME) {
                    baseAddress = module.BaseAddress;
                    break;
                }
            }
        }

        void AfterPhysicsStop() {
            baseAddress = IntPtr.Zero;
        }

        /// <summary>
        /// The offset is relative to the module base address found at physics start.
        /// </summary>
        public byte[] Read(SimulationValue value) {
            return ReadSimulationMemory(value.offset, value.bytes);
        }

        public void Write(SimulationValue value, byte[] data) {
            WriteSimulationMemory(value.offset, value.bytes, data);
        }

        /// <summary>
        /// The first 8 bytes of ptr are read as a 64-bit absolute address; no module base is added.
        /// </summary>
        public byte[] ReadAbsolute(byte[] ptr, int bytes) {
            byte[] data = new byte[bytes];
            IntPtr bytesRead;
            IntPtr absoluteAddress = new IntPtr(BitConverter.ToInt64(ptr, 0));
            using Process currentProcess = Process.GetCurrentProcess();
            ReadProcessMemory(currentProcess.Handle, absoluteAddress, data, bytes, out bytesRead);
            return data;
        }

        /// <summary>
        /// INT values are read as 2, 4 or, for any other width, 8-byte integers; DECIMAL reads a
        /// float when 4 bytes wide and a double otherwise; HEX and untagged values print as
        /// dash-separated byte pairs such as "0A-FF".
        /// </summary>
        public string Print(SimulationValue value) {
            var data = Read(value);
            string representation;

            switch (value.tag) {
                case SIMULATION_VALUE_TAG.INT:
                    switch (value.bytes)
                    {
                        case sizeof(short):
                            representation = BitConverter.ToInt16(data, 0).ToString();
                            break;
                        case sizeof(int):
                            representation = BitConverter.ToInt32(data, 0).ToString();
                            break;
                        default:
                            representation = BitConverter.ToInt64(data, 0).ToString();
                            break;
                    }
                    break;
                case SIMULATION_VALUE_TAG.HEX:
                    representation = BitConverter.ToString(data);
                    break;
                case SIMULATION_VALUE_TAG.DECIMAL:
                    bool isFloat = value.bytes == 0x4;
                    if (isFloat)
                    {
                        representation = BitConverter.ToSingle(data, 0).ToString();
                    }
                    else
                    {
                        representation = BitConverter.ToDouble(data, 0).ToString();
                    }
                    break;
                default:
                    representation = BitConverter.ToString(data);
                    break;
            }

            return representation;
        }
        
        /// <summary>
        /// The address is the base plus the offset, and exactly the requested number of bytes is
        /// read into a new buffer.
        /// </summary>
        byte[] ReadSimulationMemory(Int64 offset, int bytes) {
            byte[] data = new byte[bytes];
            IntPtr bytesRead;
            IntPtr address = new IntPtr(baseAddress.ToInt64() + offset);
            using Process currentProcess = Process.GetCurrentProcess();
            ReadProcessMemory(currentProcess.Handle, address, data, bytes, out bytesRead);
            return data;
        }

        void WriteSimulationMemory(Int64 offset, int bytes, byte[] data) {
            IntPtr bytesWritten;
            IntPtr address = new IntPtr(baseAddress.ToInt64() + offset);
            using Process currentProcess = Process.GetCurrentProcess();
            WriteProcessMemory(currentProcess.Handle, address, data, bytes, out bytesWritten);
        }
    }

    /// <summary>
    /// Each entry gives a byte offset from the module base, the number of bytes to read, a label
    /// and a tag that selects how Print formats it.
    /// </summary>
    public static class SimulationValues {

        public static SimulationValue BOOST_GAUGE = new SimulationValue {
            offset = 0x00D3368E,
            bytes = sizeof(short),
            label = "boost",
            tag = SIMULATION_VALUE_TAG.INT
        };

        public static SimulationValue RNG_VALUE = new SimulationValue {
            offset = 0x0007bc44,
            bytes = sizeof(int),
            label = "rng value",
            tag = SIMULATION_VALUE_TAG.INT
        };

        public static SimulationValue RNG_CALLS = new SimulationValue {
            offset = 0x00153140,
            bytes = sizeof(int),
            label = "rng calls",
            tag = SIMULATION_VALUE_TAG.INT
        };

        /// <summary>
        /// Holds an 8-byte pointer that ControlProps follows to reach the first collected prop.
        /// </summary>
        public static SimulationValue FIRST_COLLECTED_PROP_OFFSET = new SimulationValue {
            offset = 0x001710f8,
            bytes = 8,
            label = "first collected ctrl prop ptr",
            tag = SIMULATION_VALUE_TAG.SIMULATION_PTR
        };

        public static SimulationValue LAST_COLLECTED_PROP_OFFSET = new SimulationValue {
            offset = 0x00171100,
            bytes = 8,
            label = "last collected ctrl prop ptr",
            tag = SIMULATION_VALUE_TAG.SIMULATION_PTR
        };
    }
}
