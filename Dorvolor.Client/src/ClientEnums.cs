/*
 * Enums for a client subscription's state and for the source of a client event, with source
 * descriptions.
 */
using System.ComponentModel;

namespace Dorvolor.Client {

    public enum ClientSubscriptionState {
        Initial = 0,
        Connecting = 1,
        Connected = 2,
        Closed = 3,
        Faulted = 4
    }

    public enum DorvolorEventSource {
        [Description("Dorvolor Client")]
        Client = 0,
        [Description("Edge Imaging")]
        EdgeImaging = 1
    }
}
