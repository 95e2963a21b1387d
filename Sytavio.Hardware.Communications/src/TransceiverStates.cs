namespace Sytavio.Hardware.Communications
{
    public enum TransceiverState
    {
        Unknown_ReadOnly = 0x00,
        Off = 0x01,
        Normal = 0x02,
        Standby = 0x03,
        Sleep = 0x04,
    }

    public enum TransceiverSubState1
    {
        /// <summary>
        /// This state is read only. You can not set any value.
        /// </summary>
        NoState_ReadOnly = 0x00,
        // transceiver is in state NORMAL

        /// <summary>
        /// This state is read only. You can not set any value.
        /// </summary>
        ETH_LinkDown = 0x01,
        // ETH link is down

        /// <summary>
        /// This state is read only. You can not set any value.
        /// </summary>
        ETH_LinkUp = 0x02,
    }

    public enum TransceiverSubState2
    {
        /// <summary>
        /// This state is read only. You can not set any value.
        /// </summary>
        NoState_ReadOnly = 0x00,

        ETH_Disabled = 0x01,
        // ETH interface is disabled

        ETH_100Base_T1_Master = 0x02,
        // ETH 100Base-T1 Master

        ETH_100Base_T1_Slave = 0x03,
        // ETH 100Base-T1 Slave

        ETH_1000Base_T1_Master_IEEE = 0x04,
        // ETH 1000Base-T1 Master using IEEE

        ETH_1000Base_T1_Slave_IEEE = 0x05,
        // ETH 1000Base-T1 Slave using IEEE

        ETH_1000Base_T1_Master_Legacy_A0 = 0x06,
        // ETH 1000Base-T1 Master using step A0

        ETH_1000Base_T1_Slave_Legacy_A0 = 0x07,
        // ETH 1000Base-T1 Slave using step A0

        ETH_10Base_Tx = 0x08,
        // ETH 10Base-Tx

        ETH_100Base_Tx = 0x09,
        // ETH 100Base-Tx

        ETH_1000Base_Tx = 0x0a,
        // ETH 1000Base-Tx

        ETH_AutoNegotiation = 0x0b
        // ETH Auto-Negotiation
    }
}
