/*
 * Loads JSON settings from the path in the first argument, or from appsettings.json beside the
 * app, then prints the provider type and final connection string. It returns exit code 1 when the
 * connection string is blank or absent.
 */
using Microsoft.Extensions.Configuration;
using Oblalix.Net.Core;

// A service's start: read the settings, bind DatabaseOptions, then take and resolve the connection string.
string settingsPath = args.Length > 0
    ? Path.GetFullPath(args[0])
    : Path.Combine(AppContext.BaseDirectory, "appsettings.json");
IConfiguration configuration = new ConfigurationBuilder().AddJsonFile(settingsPath).Build();

// A missing section binds to null, so default options are used instead.
DatabaseOptions options = configuration.GetSection(DatabaseOptions.SectionName).Get<DatabaseOptions>() ?? new DatabaseOptions();

string connectionString;
try
{
    connectionString = ConnectionStringHelper.GetRequired(configuration.GetConnectionString("Oblalix.DB"), "Oblalix.DB");
}
catch (InvalidOperationException ex)
{
    Console.Error.WriteLine(ex.Message);
    return 1;
}

// Only SQLite connections get relative file paths rewritten into the configured data folder.
if (options.Type == DatabaseProvider.SQLITE)
{
    connectionString = SqliteConnectionStringHelper.Resolve(connectionString, options.SqliteDataDirectory);
}

Console.WriteLine($"Database:Type = {options.Type}");
Console.WriteLine($"ConnectionStrings:Oblalix.DB = {connectionString}");
return 0;
