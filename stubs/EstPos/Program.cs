// Stand-in for Halkbank's virtual POS (Est 3D gate and CC5Request XML API): the program that serves both.
using System.Text;

namespace EstPos;

public class Program
{
    public static void Main(string[] args)
    {
        // The bank signs with SHA-1 over ISO-8859-9 bytes, a code page .NET only has through this provider.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddSingleton<Bank>();

        var app = builder.Build();
        app.MapPost("/fim/est3Dgate", (HttpContext context, Bank bank) => bank.GateAsync(context));
        app.MapPost("/fim/api", (HttpContext context, Bank bank) => bank.ApiAsync(context));
        app.Run();
    }
}
