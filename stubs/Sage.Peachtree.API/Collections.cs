// Stand-in for Sage 50's SDK (Sage.Peachtree.API): lists loaded from the company's XML file, and the filter
// that Load keeps to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sage.Peachtree.API.Collections
{
    public class ValidationProblemList : List<ValidationProblem> { }
}

namespace Sage.Peachtree.API.Collections.Generic
{
    public abstract class EntityList<T> : IEnumerable<T>
    {
        readonly Company company;
        readonly Func<XElement, T> read;
        List<T> items = new List<T>();

        internal EntityList(Company company, Func<XElement, T> read)
        {
            this.company = company;
            this.read = read;
        }

        public void Load(LoadModifiers modifiers)
        {
            items = company.Read().Elements(typeof(T).Name).Select(read)
                .Where(i => modifiers?.Filters == null || modifiers.Filters.Matches(i)).ToList();
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CustomerList : EntityList<Customer>
    {
        internal CustomerList(Company company) : base(company, e => new Customer(e)) { }
    }

    public class ReceiptList : EntityList<Receipt>
    {
        internal ReceiptList(Company company) : base(company, e => new Receipt(e)) { }
    }

    public class LoadModifiers
    {
        public static LoadModifiers Create() => new LoadModifiers();
        public FilterExpression Filters { get; set; }
    }

    /// <summary>A filter evaluated on each loaded entity; Property("Type.Name") reads that property.</summary>
    public class FilterExpression
    {
        readonly Func<object, object> evaluate;

        FilterExpression(Func<object, object> evaluate) { this.evaluate = evaluate; }

        /// <summary>
        /// Only Property, Constant and GreaterThanOrEqual exist here, evaluated in memory on each
        /// loaded entity; the SDK offers further comparisons and logical operators.
        /// </summary>
        public static FilterExpression Property(string name) => new FilterExpression(o =>
            (o.GetType().GetProperty(name.Substring(name.LastIndexOf('.') + 1))
                ?? throw new ArgumentException("Unknown property " + name)).GetValue(o));

        public static FilterExpression Constant(object value) => new FilterExpression(o => value);

        public static FilterExpression GreaterThanOrEqual(FilterExpression left, FilterExpression right) =>
            new FilterExpression(o => Comparer.Default.Compare(left.evaluate(o), right.evaluate(o)) >= 0);

        internal bool Matches(object entity) => (bool)evaluate(entity);
    }
}
