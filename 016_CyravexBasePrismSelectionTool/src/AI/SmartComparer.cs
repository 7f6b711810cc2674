/*
 * Ranks items by scores from a factorization model read from semicolon-separated files in the data
 * location's AI folder. The static constructor loads the entity-to-id map and the transform,
 * precomputes the core tensor times the transposed item embeddings once per closed generic type,
 * and records success in IsDataValid. Each instance builds a multi-hot vector from its configured
 * entities, maps it through the transform and that product, and keeps one score per item id.
 * Compare then orders items by that score, highest first.
 */
using System.IO;
using System.Globalization;
using Cyravex.Logging;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.ServiceLocation;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Microsoft.VisualBasic.FileIO;

namespace Cyravex.Base.Prism.SelectionTool.AI;

public abstract class SmartComparer<T> : IComparer<T>
{
    private static readonly Dictionary<string, int> EntityToId;
    private static readonly Matrix<double> Transform;
    private static readonly Matrix<double> TensorXEmbeddings;
    private static readonly bool IsDataValid;
    private static readonly IEnumerable<string> Trunks;

    private readonly Vector<double> _scores;

    protected abstract string GetEntity(T item);

    static SmartComparer()
    {
        try
        {
            EntityToId = ReadDictionary("entity2id.csv");
            Transform = ReadMatrix("transform.csv");
            var coreTensor = ReadMatrix("core_tensor.csv");
            var itemEmbeddings = ReadMatrix("item_embeddings.csv");
            // Precomputing this product once leaves each constructor only two multiplications; the
            // core tensor's column count must equal the embedding width.
            TensorXEmbeddings = coreTensor.Multiply(itemEmbeddings.Transpose());
            IsDataValid = true;
            Trunks = GetTrunkMlfbs().ToList();
        }
        catch (Exception e)
        {
            GLog.Warning(nameof(SmartComparer<T>), e);
            IsDataValid = false;
        }
    }

    protected SmartComparer(IEnumerable<string> configuredEntities)
    {
        if (IsDataValid is false)
            return;

        var collapsedEntities = configuredEntities.Select(CollapseEntity).Distinct();
        // The vector length is the transform's column count, so every id in entity2id.csv must be
        // below it.
        var inputVector = new DenseMatrix(Transform.ColumnCount, 1);
        foreach (var entity in collapsedEntities)
        {
            if (EntityToId.TryGetValue(entity, out var id))
                inputVector[id, 0] = 1d;
        }

        var multipliedVectorWithTransform = Transform.Multiply(inputVector);
        // The transpose gives a 1-by-k row, and multiplying it by the precomputed product yields
        // one raw score per item, with no sigmoid applied.
        _scores = multipliedVectorWithTransform.Transpose().Multiply(TensorXEmbeddings).Row(0);
    }

    private static string CollapseEntity(string entity)
    {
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
        return IsDataValid ? GetScore(y).CompareTo(GetScore(x)) : 0;
    }

    private static Matrix<double> CreateMatrix(List<List<double>> data)
    {
        // Columns come from the first row, so empty data throws, shorter rows leave trailing zeros
        // and longer rows throw.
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
        ServiceLocator.Current.GetInstance<IXmlResourceService>().GetDataLocation(), "AI", fileName);

    protected double GetScore(T item)
    {
        var entity = GetEntity(item);
        if (entity is null)
            return double.MinValue;

        var collapsedEntity = CollapseEntity(entity);
        if (EntityToId.TryGetValue(collapsedEntity, out var id) is false)
            return double.MinValue;

        if (id < 0 || _scores.Count <= id)
            return double.MinValue;

        return _scores[id];
    }

    private static IEnumerable<string> GetTrunkMlfbs() =>
        ServiceLocator.Current.GetInstance<IIpcService>().GetIpcFamilyStructure(null, true)
        .GetAllTrunkMlfbs();

    private static List<List<double>> ParseDoubles(string path)
    {
        var doubles = new List<List<double>>();
        using (var parser = new TextFieldParser(path))
        {
            // Matrix files use ';' between values and invariant-culture numbers, so "0.5" parses
            // as one half on any locale; a bad number throws and the static constructor marks the
            // data invalid.
            parser.SetDelimiters(";");
            while (parser.EndOfData is false)
            {
                var fields = parser.ReadFields();
                if (fields is null)
                    throw new InvalidDataException("No fields in row of matrix data.");

                var list = fields.Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToList();
                doubles.Add(list);
            }
        }

        return doubles;
    }

    private static IEnumerable<string[]> ReadCsvLines(string fileName)
    {
        var path = GetPath(fileName);
        using (var parser = new TextFieldParser(path))
        {
            parser.TrimWhiteSpace = false; // Do not trim entities because the entity2id dictionary contains entries starting with spaces
            parser.SetDelimiters(";");
            // Quoted fields let an entity contain a ';'.
            parser.HasFieldsEnclosedInQuotes = true;
            while (parser.EndOfData is false)
            {
                // Rows are yielded lazily, so the file stays open until the caller finishes
                // enumerating.
                var row = parser.ReadFields();
                if (row is not null)
                    yield return row;
            }
        }
    }

    /// <summary>
    /// Each row maps its first field to the integer in its second; a duplicate entity or a row with
    /// fewer than two fields throws, which leaves the data invalid.
    /// </summary>
    private static Dictionary<string, int> ReadDictionary(string fileName) =>
        ReadCsvLines(fileName).ToDictionary(a => a[0], a => Convert.ToInt32(a[1]));

    private static Matrix<double> ReadMatrix(string fileName) =>
        CreateMatrix(ParseDoubles(GetPath(fileName)));
}
