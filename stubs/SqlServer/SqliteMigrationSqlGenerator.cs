// Stand-in for SQL Server: writes SQLite statements for the migration operations that
// ContextEspaceAgent's migrations reach (CreateTable, AddColumn, DropColumn and the history rows).
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace SqlServer
{
    public class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            return migrationOperations.SelectMany(Sql).Select(sql => new MigrationStatement { Sql = sql });
        }

        private static IEnumerable<string> Sql(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation create:
                    // An identity key is SQLite's INTEGER PRIMARY KEY AUTOINCREMENT; any other key is a table constraint.
                    var columns = create.Columns.Select(c => Column(c) + (c.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : ""));
                    if (!create.Columns.Any(c => c.IsIdentity))
                    {
                        columns = columns.Concat(new[] { "PRIMARY KEY (" + string.Join(", ", create.PrimaryKey.Columns.Select(Quote)) + ")" });
                    }
                    yield return "CREATE TABLE " + Table(create.Name) + " (" + string.Join(", ", columns) + ")";
                    break;
                case AddColumnOperation add:
                    // SQLite adds a NOT NULL column only with a default, as SQL Server's generator gives one.
                    yield return "ALTER TABLE " + Table(add.Table) + " ADD COLUMN " + Column(add.Column)
                        + (add.Column.IsNullable == false ? " DEFAULT " + Literal(add.Column.ClrDefaultValue) : "");
                    break;
                case DropColumnOperation drop:
                    yield return "ALTER TABLE " + Table(drop.Table) + " DROP COLUMN " + Quote(drop.Name);
                    break;
                case HistoryOperation history:
                    foreach (DbInsertCommandTree insert in history.CommandTrees)
                    {
                        var set = ((DbScanExpression)insert.Target.Expression).Target;
                        var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                        yield return "INSERT INTO " + Table(set.Table ?? set.Name)
                            + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) + ")"
                            + " VALUES (" + string.Join(", ", clauses.Select(c => Literal(((DbConstantExpression)c.Value).Value))) + ")";
                    }
                    break;
                default:
                    throw new NotSupportedException(operation.GetType().Name);
            }
        }

        private static string Column(ColumnModel column)
        {
            return Quote(column.Name) + " " + StoreType(column.Type) + (column.IsNullable == false ? " NOT NULL" : "");
        }

        private static string StoreType(PrimitiveTypeKind type)
        {
            switch (type)
            {
                case PrimitiveTypeKind.Binary: return "blob";
                case PrimitiveTypeKind.Boolean: return "bit";
                case PrimitiveTypeKind.DateTime: return "datetime";
                case PrimitiveTypeKind.Double: return "float";
                case PrimitiveTypeKind.Single: return "real";
                case PrimitiveTypeKind.String: return "nvarchar";
                default: return "integer";
            }
        }

        /// <summary>
        /// A migration statement is plain text with no parameters, so the values EF hands it (history
        /// rows, column defaults) are written as SQLite literals.
        /// </summary>
        private static string Literal(object value)
        {
            switch (value)
            {
                case byte[] bytes: return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
                case string text: return "'" + text.Replace("'", "''") + "'";
                case DateTime date: return "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                case bool flag: return flag ? "1" : "0";
                default: return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// SQLite has no schemas: dbo.X is table X.
        /// </summary>
        private static string Table(string name)
        {
            return Quote(name.StartsWith("dbo.") ? name.Substring(4) : name);
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
