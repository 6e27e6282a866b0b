/*
 * Routes messages by type to the callbacks registered for that type. A single lazily created
 * instance holds one combined delegate per message type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus: a message goes to the listeners added for its type.
/// </summary>
public class DuumEventManager
{
    private static DuumEventManager instance;
    private readonly Dictionary<DuumMessageType, Action<DuumMessage>> listeners = new Dictionary<DuumMessageType, Action<DuumMessage>>();

    public static DuumEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DuumEventManager();
            }
            return instance;
        }
    }

    public void AddListener(DuumMessageType type, Action<DuumMessage> listener)
    {
        // For a new type, TryGetValue leaves current null, and null + listener is just listener.
        // Later adds chain in order, and adding the same listener twice makes it run twice.
        listeners.TryGetValue(type, out Action<DuumMessage> current);
        listeners[type] = current + listener;
    }

    public void SendMessage(DuumMessage message)
    {
        // A message whose type has no listener is dropped.
        if (listeners.TryGetValue(message.Type, out Action<DuumMessage> listener))
        {
            listener(message);
        }
    }
}
