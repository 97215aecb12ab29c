/*
 * Builds one instance of each of seven models, all sharing the same input, output and this list as
 * container, and returns them by numeric id; Model1 sets Id = 1, matching its slot.
 */
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    public class ModelList
    {
        private readonly ModelBase[] modelArray;

        public ModelList(Input input, Output output)
        {
            modelArray = new ModelBase[7];
            modelArray[0] = new Model0(input, output, this);
            modelArray[1] = new Model1(input, output, this);
            modelArray[2] = new Model2(input, output, this);
            modelArray[3] = new Model3(input, output, this);
            modelArray[4] = new Model4(input, output, this);
            modelArray[5] = new Model5(input, output, this);
            modelArray[6] = new Model6(input, output, this);
        }

        public ModelBase this[int id]
        {
            get
            {
                // Ids outside 0–6 give null instead of throwing.
                if (id >= 0 && id < modelArray.Length)
                {
                    return modelArray[id];
                }
                return null;
            }
        }
    }
}
