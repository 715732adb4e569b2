// Stand-in for UnityEngine: Animator, keeping its parameters, state and speed (no animation is played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        // parameters by name hash: bools and triggers as bool, floats as float
        private Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private int m_StateHash;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set => m_Controller = value;
        }

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        /// <summary>The id of a parameter or state name: its CRC-32, as Unity computes it.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>Sets the trigger; with no state machine to consume it, it stays set.</summary>
        public void SetTrigger(int id) => m_Bools[id] = true;

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => m_Bools[id] = value;
        /// <summary>A bool parameter, or whether a trigger is set.</summary>
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => m_Bools.TryGetValue(id, out bool v) && v;

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => m_Floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => m_Floats.TryGetValue(id, out float v) ? v : 0f;

        /// <summary>Enters the state with that name hash.</summary>
        public void Play(int stateNameHash) => m_StateHash = stateNameHash;

        /// <summary>Back to the default state, with every parameter at its default.</summary>
        public void Rebind()
        {
            m_Bools.Clear();
            m_Floats.Clear();
            m_StateHash = 0;
        }
    }
}
