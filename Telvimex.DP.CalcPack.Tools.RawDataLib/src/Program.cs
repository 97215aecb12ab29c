using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Telvimex.DP.CalcPack.Tools.RawDataLib;

namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    /// <summary>
    /// Represents a PCR program for one or multiple channels
    /// </summary>
    [Serializable]
    public class Program
    {
        /// <summary>
        /// List of channel for this program
        /// </summary>
        private List<Channel> channels;

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        public Program()
        {
            channels = new List<Channel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public Program(int id) : this()
        {
            Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="name">The name.</param>
        public Program(int id, string name)
            : this(id)
        {
            Name = name;
        }

        /// <summary>
        /// XmlSerializer fills this property through the setter, so deserialized channels go into
        /// the private list.
        /// </summary>
        [XmlArray(IsNullable = false), XmlArrayItem(IsNullable = false)]
        public Channel[] Channels
        {
            get
            {
                // Hands out a copy of the list, so changing the returned array never alters the
                // program's channels.
                return channels.ToArray();
            }
            set
            {
                // Clearing first makes a null value leave the program with no channels instead of
                // the previous ones.
                channels.Clear();
                if (value != null)
                {
                    Utilities<Channel>.Convert(value, out channels);
                }
            }
        }

        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Method to add a channel to the program object.
        /// </summary>
        /// <param name="channel">The channel.</param>
        public void AddChannel(Channel channel)
        {
            if (channel != null)
            {
                // check if a channel exists for this filter combination
                int index = ChannelExist(channel.ExcitationFilterId, channel.EmissionFilterId);
                // At most one channel is kept per excitation/emission filter pair.
                if (index == -1)
                {
                    channels.Add(channel);
                }
                else
                {
                    // Replacing in place keeps the channel order, which is also the order the
                    // array getter returns.
                    channels.RemoveAt(index);
                    channels.Insert(index, channel);
                }
            }
        }

        /// <summary>
        /// Returns a channel for this filter combination.
        /// </summary>
        /// <param name="excitationFilterId">The excitation filter identifier.</param>
        /// <param name="emissionFilterId">The emission filter identifier.</param>
        /// <returns>
        /// A <see cref="Channel"/>
        /// </returns>
        public Channel Channel(int excitationFilterId, int emissionFilterId)
        {
            // Null when no channel matches this filter pair.
            Channel result = null;
            int index = ChannelExist(excitationFilterId, emissionFilterId);
            if (index != -1)
            {
                result = this.channels[index];
            }
            return result;
        }

        /// <summary>
        /// Checks whether a channel exists.
        /// </summary>
        /// <param name="excitationFilterId">The excitation filter id.</param>
        /// <param name="emissionFilterId">The emission filter id.</param>
        /// <returns>
        /// The index for specified channel.
        /// -1 if channel doesn't exist
        /// </returns>
        private int ChannelExist(int excitationFilterId, int emissionFilterId)
        {
            int index = -1;
            foreach (Channel channel in this.channels)
            {
                // Both filter ids must match; a channel that differs in either one counts as a
                // different channel.
                if ((channel.ExcitationFilterId == excitationFilterId) && (channel.EmissionFilterId == emissionFilterId))
                {
                    // IndexOf compares by reference, so this is the position of this exact object,
                    // which is the first match found.
                    index = this.channels.IndexOf(channel);
                    break;
                }
            }
            return index;
        }
    }
}
