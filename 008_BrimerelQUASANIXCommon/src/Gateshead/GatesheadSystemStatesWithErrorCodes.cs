using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    ///     Defines the possible states of the Gateshead system along with the error codes associated. 
    ///     The states are coded in ranges of 100 numbers followed by their error codes.
    /// </summary>
    public enum GatesheadSystemStatesWithErrorCodes : int
    {
        /// <summary>
        ///     The states' integer code 0 - 17 and the range 0 - 99 is reserved for them (=> no error)
        /// </summary>
        [Description( "GatesheadStates_Init" )]
        Init,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description("GatesheadStates_WaitingCardInsertion")]
        WaitingForCardInsertion,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_WaitingCardRemoval" )]
        WaitingForCardRemoval,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_FindingHomePosition" )]
        FindingHomePosition,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_MovingDefaultPosition" )]
        MovingToDefaultPosition,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_Ready" )]
        Ready,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_ActivatingLeftCard" )]
        ActivatingLeftCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_ActivatingRightCard" )]
        ActivatingRightCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_InactivatingLeftCard" )]
        InactivatingLeftCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_InactivatingRightCard" )]
        InactivatingRightCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_OptimizingLeftCard" )]
        OptimizingLeftCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_OptimizingRightCard" )]
        OptimizingRightCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_EjectingLeftCard" )]
        EjectingLeftCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_EjectingRightCard" )]
        EjectingRightCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_EjectingBothCards" )]
        EjectingBothCards,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_Switching8KvLeftCard" )]
        Switching8KvToLeftCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_Switching8KvRightCard" )]
        Switching8KvToRightCard,

        /// <summary>
        ///     No integer code
        /// </summary>
        [Description( "GatesheadStates_Error" )]
        Error,

        /// <summary>
        ///     Source is not mounted
        /// </summary>
        [Description("Source not mounted")]
        ErrorSourceNotMounted = 100,

        /// <summary>
        ///     Enclosure opened
        /// </summary>
        [Description( "Enclosure opened" )]
        ErrorEnclosureOpened = 101
    }
}
