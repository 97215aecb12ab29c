/*
 * Declares a dye with a key, a name, its genes and a gene-change event. It also declares an
 * adapter that adds the gene collection, the category and the dye name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    public interface IDye
    {
        event EventHandler<ListChangedEventArgs> GenesChanged;
        int BusinessKey { get; }
        IEnumerable<IGene> Genes { get; }
        string Name { get; }
    }

    public interface IDyeAdapter : IDye
    {
        GeneCollection AssociatedGenes { get; }
        DimCategory Category { get; }
        string DyeName { get; }
    }
}
