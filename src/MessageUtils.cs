/*
 * Static wrappers around Unity's SendMessage and BroadcastMessage on a receiver GameObject. Each
 * overload checks the shared CanMessage gate and then forwards its arguments unchanged. The gate
 * returns true unconditionally, so every call is currently passed through.
 */
using UnityEngine;

public class MessageUtils : MonoBehaviour {
    /// <summary>
    /// Gate checked by every wrapper in this class; changing it here blocks or allows all of them
    /// together.
    /// </summary>
    private static bool CanMessage() {
        return true;
    }

    public static void SendMessage(GameObject receiver, string message) {
		if (CanMessage()) {
			receiver.SendMessage(message);
		}
	}

	/// <summary>
	/// The options argument decides whether a message with no matching receiver method logs an
	/// error.
	/// </summary>
	public static void SendMessage(GameObject receiver, string message, SendMessageOptions options) {
		if (CanMessage()) {
			receiver.SendMessage(message, options);
		}
	}

	public static void SendMessage(GameObject receiver, string message, object value) {
		if (CanMessage()) {
			receiver.SendMessage(message, value);
		}
	}

	public static void SendMessage(GameObject receiver, string message, object value, SendMessageOptions options) {
		if (CanMessage()) {
			receiver.SendMessage(message, value, options);
		}
	}

	/// <summary>
	/// BroadcastMessage reaches the receiver and all of its children, whereas SendMessage reaches
	/// only the receiver's own components.
	/// </summary>
	public static void BroadcastMessage(GameObject receiver, string message) {
		if (CanMessage()) {
			receiver.BroadcastMessage(message);
		}
	}

	public static void BroadcastMessage(GameObject receiver, string message, SendMessageOptions options) {
		if (CanMessage()) {
			receiver.BroadcastMessage(message, options);
		}
	}

	public static void BroadcastMessage(GameObject receiver, string message, object value) {
		if (CanMessage()) {
			receiver.BroadcastMessage(message, value);
		}
	}

	public static void BroadcastMessage(GameObject receiver, string message, object value, SendMessageOptions options) {
		if (CanMessage()) {
			receiver.BroadcastMessage(message, value, options);
		}
	}
}
