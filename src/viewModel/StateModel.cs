/*
 * Wraps a list of StateDataa rows under Status, Message and AuthToken, and defines a StateSend
 * input.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class StateObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<StateDataa> Result { get; set; }
    }

    public class StateDataa
    {
        public int StateID { get; set; }
        public string Statename { get; set; }
    }

    public class StateSend
    {
        public string Region { get; set; }
        /// <summary>
        /// StateID is a string here though StateDataa.StateID is an int, so passing a row's id
        /// needs a ToString.
        /// </summary>
        public string StateID { get; set; }
    }
}
