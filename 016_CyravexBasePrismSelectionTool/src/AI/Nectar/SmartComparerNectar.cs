/*
 * Ranks items by a score from a small neural recommender whose weights come from JSON files in the
 * data location's AI/Nectar folder. The static constructor loads the entity-to-id map, the item
 * embeddings and the dense layers once per closed generic type, and records in IsDataValid whether
 * loading worked. Each instance turns its configured entities into a multi-hot vector, runs it
 * through the layers, multiplies by the embeddings and applies a sigmoid to get one score per item
 * id. Compare orders items by that score, highest first, using the subclass's GetEntity to map an
 * item to its entity.
 */
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.ServiceLocation;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Cyravex.Logging;

// ReSharper disable InconsistentNaming

namespace Cyravex.Base.Prism.SelectionTool.AI.Nectar;

public abstract class SmartComparerNectar<T> : IComparer<T>
{
    private static readonly Entity2Id Entity2Id;
    private static readonly LayerModel LayerModel;
    private static readonly Matrix<double> ItemEmbeddingsMatrix;
    private static readonly bool IsDataValid;
    private static readonly IEnumerable<string> Trunks;

    /// <summary>
    /// One score in (0, 1) per item, indexed by the entity id that Entity2Id gives; it stays unset
    /// when loading failed.
    /// </summary>
    private readonly Vector<double> _scores;

    protected abstract string GetEntity(T item);

    static SmartComparerNectar()
    {
        try
        {
            Entity2Id = ReadEntity2Id(GetPath("NECTR_RecommenderSystem.entity2id.json"));
            // Transposing puts one item per column, so the product with the model output gives one
            // score per item; the embedding rows must follow entity id order.
            ItemEmbeddingsMatrix = CreateMatrix(ReadItemEmbeddings(GetPath("NECTR_RecommenderSystem.item_embeddings.json"))).Transpose();
            LayerModel = CreateLayerModel();
            IsDataValid = true;
            Trunks = GetTrunkMlfbs().ToList();
        }
        catch (Exception e)
        {
            // A loading failure is only logged; with IsDataValid false, constructors skip scoring
            // and Compare treats all items as equal.
            GLog.Warning(nameof(SmartComparerNectar<T>), e);
            IsDataValid = false;
        }
    }

    protected SmartComparerNectar(IEnumerable<string> configuredEntities)
    {
        if (IsDataValid is false)
            return;

        // Several configured entities can collapse to one key; Distinct leaves one pass per key,
        // and entities without an id are skipped.
        var collapsedEntities = configuredEntities.Select(CollapseEntity).Distinct();
        var inputVector = new DenseMatrix(Entity2Id.ItemEntitiesCount, 1);
        foreach (var entity in collapsedEntities)
        {
            var id = Entity2Id.IdOfEntity(entity);
            if (id != -1)
                inputVector[id, 0] = 1d;
        }
        
        var modelOutput = LayerModel.ForwardPass(inputVector.Transpose().Row(0)).ToRowMatrix();
        var embeddingModelProduct = modelOutput.Multiply(ItemEmbeddingsMatrix);
        var sigmoid = Sigmoid(embeddingModelProduct);
        _scores = sigmoid.Row(0);
    }

    private static double Sigmoid(double x) => 1.0 / (1.0 + Math.Exp(-x));

    private static Matrix<double> Sigmoid(Matrix<double> matrix)
    {
        // Zeros.Include is needed because the sigmoid of 0 is 0.5, so zero entries must be mapped
        // too.
        var sigmoid = matrix.Map<double>(Sigmoid, Zeros.Include);

        return sigmoid;
    }

    private static LayerModel CreateLayerModel()
    {
        var layerModel = new LayerModel();
        // An empty file name yields the Nectar folder itself; a bias path containing "output"
        // marks the output layer, and the others become hidden layers in the order yielded.
        foreach ((var biasFile, var kernelFile) in LayersInDirectory(GetPath(string.Empty)))
        {
            var singleLayer = CreateSingleLayer(biasFile, kernelFile);
            if (biasFile.Contains("output"))
                layerModel.OutputLayer = singleLayer;
            else
                layerModel.HiddenLayer.Add(singleLayer);
        }
        
        return layerModel;
    }
    
    private static SingleLayer CreateSingleLayer(string biasFile, string kernelFile)
    {
        List<List<double>> kernelList = ReadMatrixAsList(kernelFile);
        var biasList = ReadAsList(biasFile);
        SingleLayer singleLayer = new(
            Vector<double>.Build.Dense(biasList.ToArray()),
            CreateMatrix(kernelList));
        return singleLayer;
    }

    private static IEnumerable<(string bias, string kernel)> LayersInDirectory(string directory)
    {
        var allFiles = Directory.EnumerateFiles(directory, "NECTR_RecommenderSystem.model_variables*layer*json");
        var layerRegex = new Regex(@"(hidden|output)_layer_*(\d*)");
        // Sorting on the first group puts hidden before output, and grouping on the whole match,
        // such as hidden_layer_1, pairs one layer's bias and kernel files.
        var groupedLayer = allFiles.OrderBy(p => layerRegex.Match(p).Groups[1].Value).GroupBy(p => layerRegex.Match(p).Value);
        // Only groups of exactly two files, one with "bias" and one with "kernel" in the path,
        // become layers; others are dropped.
        foreach (var g in groupedLayer.Where(g => g.Count() == 2))
        {
            var biasOfLayer = g.FirstOrDefault(p => p.Contains("bias"));
            var kernelOfLayer = g.FirstOrDefault(p => p.Contains("kernel"));
            if (biasOfLayer is not null && kernelOfLayer is not null)
                yield return (biasOfLayer, kernelOfLayer);
        }
    }
    
    private static List<List<double>> ReadMatrixAsList(string path) =>
        JsonSerializer.Deserialize<List<List<double>>>(File.ReadAllText(path))!;
    
    private static List<double> ReadAsList(string path) =>
        JsonSerializer.Deserialize<List<double>>(File.ReadAllText(path))!;
    
    private static Entity2Id ReadEntity2Id(string path) => Newtonsoft.Json.JsonConvert.DeserializeObject<Entity2Id>(File.ReadAllText(path));
    
    private static ItemEmbeddings ReadItemEmbeddings(string path) =>
        JsonSerializer
            .Deserialize<ItemEmbeddings>(File.ReadAllText(path))!;

    private static string CollapseEntity(string entity)
    {
        // A trunk that prefixes the entity replaces it whole; otherwise the text before the first
        // "-Z" is kept, so "A1-Z2-Z3" becomes "A1".
        var correspondingTrunk = Trunks.FirstOrDefault(entity.StartsWith);
        if (correspondingTrunk is not null)
            return correspondingTrunk;

        var indexOfFirstZ = entity.IndexOf("-Z", StringComparison.InvariantCulture);
        if (indexOfFirstZ == -1)
            return entity;

        return entity[..indexOfFirstZ];
    }

    public virtual int Compare(T? x, T? y)
    {
        // Arguments are swapped so higher scores come first: with x at 0.9 and y at 0.2,
        // 0.2.CompareTo(0.9) is -1, so x sorts before y.
        return IsDataValid ? GetScore(y).CompareTo(GetScore(x)) : 0;
    }

    private static Matrix<double> CreateMatrix(IReadOnlyList<List<double>> data)
    {
        var count = data[0].Count;
        var matrix = Matrix<double>.Build.Dense(data.Count, count);
        var matrixStorage = matrix.Storage;
        for (var row = 0; row < data.Count; row++)
        {
            var rowData = data[row];
            for (var column = 0; column < rowData.Count; column++)
                matrixStorage[row, column] = rowData[column];
        }

        return matrix;
    }

    private static string GetPath(string fileName) => Path.Combine(
        ServiceLocator.Current.GetInstance<IXmlResourceService>().GetDataLocation(), "AI/Nectar", fileName);

    protected double GetScore(T item)
    {
        var entity = GetEntity(item);
        // Items without an entity or a known id get double.MinValue and sort after every scored
        // item.
        if (entity is null)
            return double.MinValue;

        var collapsedEntity = CollapseEntity(entity);
        var id = Entity2Id.IdOfEntity(collapsedEntity);
        if (id == -1)
            return double.MinValue;

        if (id < 0 || _scores.Count <= id)
            return double.MinValue;

        return _scores[id];
    }

    private static IEnumerable<string> GetTrunkMlfbs() =>
        ServiceLocator.Current
            .GetInstance<IIpcService>()
            .GetIpcFamilyStructure(null, true)
            .GetAllTrunkMlfbs();
}
