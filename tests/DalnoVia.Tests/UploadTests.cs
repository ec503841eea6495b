/*
 * Exercises the voucher upload route for tenants that keep the file in a database table and for
 * tenants whose Configurazioni row points at an FTP or SFTP server. Each test seeds the
 * configuration with Conf and posts a multipart form through Upload with a token for the tenant.
 * It then checks either the stored row or the file the server received, which Take reads and
 * deletes. Server ports, credentials and folders come from environment variables, and Env fails at
 * once, naming the variable, when one is missing.
 */
using System.Net;
using DalnoVia.Models;
using DalnoVia.Models.Lift_web_dbcontext;

namespace DalnoVia.Tests;

/// <summary>
/// Voucher upload (J15, POST file/upload): to the company's BUONI table, or to the FTP or SFTP server that its
/// Configurazioni row names; the servers are those .ci/run starts on 127.0.0.1 (README, Upload servers).
/// </summary>
public class UploadTests : IClassFixture<ApiFactory>
{
    private readonly ApiFactory _api;
    public UploadTests(ApiFactory api) => _api = api;

    private static readonly byte[] Image =
        new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10 }.Concat(Enumerable.Range(0, 3000).Select(i => (byte)(i * 7))).ToArray();

    private static string Env(string name) => Environment.GetEnvironmentVariable(name) ?? throw new InvalidOperationException(
        $"{name} is not set: the upload tests need the FTP and SFTP servers that .ci/run starts (README, Upload servers)");

    /// <summary>
    /// Takes the first eight hex digits of a new GUID, so a file left over from an earlier run
    /// cannot satisfy the check.
    /// </summary>
    private static string NewName() => Guid.NewGuid().ToString("N")[..8] + ".png";

    /// <summary>
    /// The port is parsed to int before insertion. pwd lets a test supply a wrong password, while
    /// the user and the default password come from the environment.
    /// </summary>
    private void Conf(string azienda, string url, string port, string? pwd = null) =>
        _api.Sql<ConfigurazioniDbContext>(
            "insert into Configurazioni(azienda, ftp_url, ftp_usr, ftp_pwd, ftp_port) values({0}, {1}, {2}, {3}, {4})",
            azienda, url, Env("UPLOAD_USER"), pwd ?? Env("UPLOAD_PASSWORD"), int.Parse(port));

    private async Task<HttpResponseMessage> Upload(string tenant, string nomefile, string? tenant2 = null)
    {
        var form = new MultipartFormDataContent { { new ByteArrayContent(Image), "files", "buono.png" } };
        var token = _api.Token(tenant, "T01", tenant2);
        // nomefile is escaped because some tests pass a Windows path containing backslashes.
        return await _api.CreateClient().PostAsync($"/api/Polo/file/upload?token={token}&nomefile={Uri.EscapeDataString(nomefile)}", form);
    }

    /// <summary>The file a server received, removed after reading (the servers' folders outlive the run).</summary>
    private static byte[] Take(string folderVariable, string name)
    {
        var path = Path.Combine(Env(folderVariable), name);
        var bytes = File.ReadAllBytes(path);
        File.Delete(path);
        return bytes;
    }

    [Fact]
    public async Task Upload_stores_the_voucher_in_the_company_table()
    {
        var res = await Upload("DEMO", "B0000001.png");

        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        // The reply reports the received size, which is 3008 for Image.
        Assert.Contains($"\"size\":{Image.Length}", await res.Content.ReadAsStringAsync());
        var row = Assert.Single(_api.Rows<LIFT_WEB_BUONI_DbContext, BuoniLW>(c => c.buoni));
        // The extension is dropped, so B0000001.png is stored with ser_buono B0000001.
        Assert.Equal(("DEMO", "B0000001"), (row.azienda, row.ser_buono));
        // This table keeps the image as Base64 text, while the other tenant's table is compared as
        // raw bytes.
        Assert.Equal(Image, Convert.FromBase64String(row.immagine));
    }

    [Fact]
    public async Task Upload_for_VIRTU_stores_the_bytes_under_the_company_of_tenant2()
    {
        Assert.Equal(HttpStatusCode.OK, (await Upload("VIRTU", "V0000001.png", "CALVEBEX")).StatusCode);

        var row = Assert.Single(_api.Rows<VT_Buoni_DbContext, Buoni>(c => c.buoni));
        // The row goes under the token's second company, not under the tenant code VIRTU.
        Assert.Equal(("CALVEBEX", "V0000001"), (row.azienda, row.ser_buono));
        Assert.Equal(Image, row.immagine);
    }

    [Fact]
    public async Task Upload_puts_the_voucher_whole_in_the_FTP_server_folder()
    {
        var port = Env("UPLOAD_FTP_PORT");
        // Port 0 goes with the URLs that already carry the port.
        Conf("LORMEDEX", $"ftp://127.0.0.1:{port}/", "0");
        Conf("GITSR", $"ftp://127.0.0.1:{port}/", "0");
        Conf("DISCO", "ftp://127.0.0.1", port);                 // DISCO joins address, port and name
        Conf("DORLELIO00", $"ftp://127.0.0.1:{port}/", "0");    // DORLELIO00 then asks the server for the file's size
        foreach (var tenant in new[] { "LORMEDEX", "GITSR", "DISCO", "DORLELIO00" })
        {
            var name = NewName();
            // Take looks the file up by its bare name, so the directory part of the path sent must
            // not reach the server.
            var res = await Upload(tenant, @"C:\buoni\" + name);

            Assert.True(res.StatusCode == HttpStatusCode.OK, tenant + ": " + await res.Content.ReadAsStringAsync());
            Assert.Equal(Image, Take("UPLOAD_FTP_DIR", name));
        }
    }

    [Fact]
    public async Task Upload_puts_the_voucher_whole_in_the_SFTP_user_folder()
    {
        Conf("CALVEBEX", "127.0.0.1", Env("UPLOAD_SFTP_PORT"));
        var name = NewName();

        var res = await Upload("CALVEBEX", name);

        Assert.True(res.StatusCode == HttpStatusCode.OK, await res.Content.ReadAsStringAsync());
        Assert.Equal(Image, Take("UPLOAD_SFTP_DIR", name));
    }

    [Fact]
    public async Task Upload_refused_by_the_server_answers_500_with_the_reason()
    {
        Conf("BELRITRO", $"ftp://127.0.0.1:{Env("UPLOAD_FTP_PORT")}/nessuna/", "0");   // a folder the server lacks
        // The password "sbagliata" replaces the environment one, so the SFTP login is refused.
        Conf("VELRIDOR", "127.0.0.1", Env("UPLOAD_SFTP_PORT"), "sbagliata");

        var ftp = await Upload("BELRITRO", NewName());
        var sftp = await Upload("VELRIDOR", NewName());

        Assert.Equal(HttpStatusCode.InternalServerError, ftp.StatusCode);
        // Both refusals must reach the caller as status 500 with the underlying error text in the
        // body.
        Assert.Contains("The remote server returned an error", await ftp.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.InternalServerError, sftp.StatusCode);
        Assert.Contains("Permission denied", await sftp.Content.ReadAsStringAsync());
    }
}
