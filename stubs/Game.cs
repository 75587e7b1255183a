// Stand-in for the game's own assembly: the types that the plug-in names, in the global namespace.
// Each method that the plug-in patches has one plain visible effect, so that a run shows whether it
// ran. They are not inlined, so that a patch always takes effect.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public List<GameObject> m_items = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake() { Console.WriteLine($"ObjectDB: {m_items.Count} items"); }
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();

    public class ItemData
    {
        public SharedData m_shared = new SharedData();
        public GameObject m_dropPrefab;

        public enum ItemType
        {
            Material, Consumable, OneHandedWeapon, TwoHandedWeapon, TwoHandedWeaponLeft, Bow, Shield, Helmet,
            Chest, Legs, Shoulder, Utility, Tool, Ammo, Torch, Trophy
        }

        public class SharedData
        {
            public string m_name;
            public ItemType m_itemType;
            public float m_food;
        }
    }
}

public class MessageHud
{
    public enum MessageType { Center }
}

public class Player : MonoBehaviour
{
    public static Player m_localPlayer;

    public void Message(MessageHud.MessageType type, string msg) { Console.WriteLine($"Message {type}: {msg}"); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMouseLook(Vector2 mouseLook) { Console.WriteLine("camera turns"); }
}

public class PlayerController : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FixedUpdate() { Console.WriteLine("player moves"); }
}

public class GameCamera : MonoBehaviour
{
    private void LateUpdate() { UpdateMouseCapture(); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateMouseCapture()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
