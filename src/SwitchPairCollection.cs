/*
 * Keeps an ordered, duplicate-free list of switch pairs and converts it to and from the
 * channel-list text used by route commands. ToString encodes each pair through a shared
 * NormalSwitchExpressionBuilder, sorts the codes and wraps them as "(@...)". Parse reads the
 * reverse form, which starts with '@'. GetOutputs and GetInputs filter by input port number or by
 * output and return new collections that share the same pair objects.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class SwitchPairCollection : ICloneable
    {
        /// <summary>
        /// One builder is shared by every instance, so all encoding and decoding use the
        /// 12-outputs-per-card layout.
        /// </summary>
        private static ISwitchExpressionBuilder builder;
        private System.Collections.ArrayList pairs;

        static SwitchPairCollection()
        {
            builder = new NormalSwitchExpressionBuilder();
        }

        public SwitchPairCollection()
        {
            pairs = new System.Collections.ArrayList();
        }

        protected SwitchPairCollection(SwitchPairCollection x)
        {
            // ArrayList.Clone is shallow, so both collections point to the same SwitchPair
            // objects.
            pairs = (System.Collections.ArrayList)x.pairs.Clone();
        }

        public int Count
        {
            get { return pairs.Count; }
        }

        public SwitchPair this[int index]
        {
            get { return ((SwitchPair)pairs[index]); }
        }

        public void Add(SwitchPair pair)
        {
            // A null pair is ignored rather than rejected.
            if (pair == null) return;

            // Contains uses SwitchPair.Equals, so a different object with the same input port
            // number and output counts as a duplicate. The scan is linear in the list size.
            if (pairs.Contains(pair) == false)
            {
                pairs.Add(pair);
            }
        }

        public override string ToString()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            foreach (SwitchPair pair in pairs)
            {
                list.Add(builder.Encode(pair));
            }

            // Every code is a five-digit string, so sorting the strings orders them by card, then
            // input, then output. For example, input 3 with outputs 26 and 2 gives
            // "(@10302,30302)".
            list.Sort();

            return String.Format(
                "(@{0})", String.Join(",", (string[])list.ToArray(typeof(string))));
        }

        public SwitchPairCollection GetOutputs(ISwmInputDescriptor input)
        {
            SwitchPairCollection collection = new SwitchPairCollection();

            foreach (SwitchPair pair in pairs)
            {
                // Matching is on port number only, so descriptors that are different objects but
                // share a port number both match.
                if (pair.Input.PortNumber == input.PortNumber)
                {
                    collection.Add(pair);
                }
            }

            return collection;
        }

        public SwitchPairCollection GetInputs(int output)
        {
            SwitchPairCollection collection = new SwitchPairCollection();

            foreach (SwitchPair pair in pairs)
            {
                if (pair.Output == output)
                {
                    collection.Add(pair);
                }
            }

            return collection;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new SwitchPairCollection(this);
        }

        #endregion

        public static SwitchPairCollection Parse(string code)
        {
            SwitchPairCollection collection = new SwitchPairCollection();

            // A null code throws ArgumentNullException. An empty string, or one without a leading
            // '@', yields an empty collection.
            Verify.NotNull(code);

            // Starts with '@'
            if (code == String.Empty || code[0] != '@')
            {
                return collection;
            }

            // Removing the '@' leaves the comma list, so "@10302,30302" becomes "10302,30302".
            code = code.Remove(0, 1);

            foreach (string x in code.Split(','))
            {
                SwitchPair pair = builder.Decode(x);

                // One bad code fails the whole parse with ArgumentException. A lone "@" splits
                // into one empty item and throws as well.
                if (pair == null) throw new ArgumentException();

                collection.Add(pair);
            }

            return collection;
        }
    }
}
