/*
 * Wraps an EggGrader for the view, holding the entity in a private field.
 */
using Shared.Data.Entities;

namespace Shared.Client.Mvvm.Mapper
{
    public class EggGraderModel
    {
        private readonly EggGrader _eggGrader;

        public EggGraderModel(EggGrader eggGrader)
        {
            _eggGrader = eggGrader;
        }
    }
}
