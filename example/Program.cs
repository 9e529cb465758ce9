// Sends one authorization for a made-up order through the library to the stand-in gateway
// (stubs/PoServer), started here on a free loopback port with a key pair made at run time.
using System;
using System.Security.Cryptography;
using Po.Requests.Authorization;
using Po.Requests.Authorization.Objects;
using PoServer;

string publicKey, privateKey;
using (RSA rsa = RSA.Create(2048))
{
    publicKey = rsa.ExportSubjectPublicKeyInfoPem();
    privateKey = rsa.ExportPkcs8PrivateKeyPem();
}
// ivAuth is 16 ASCII characters, so 16 UTF-8 bytes, which is the AES block size an IV must match.
const string login = "SHOP01", ivAuth = "1234567890abcdef";

using var gateway = new Gateway(Gateway.FreePort(), login, privateKey, ivAuth);
// end_point_uri is a process-wide static field read by the library, so it must be set to the
// gateway's address before Request is called.
Po.Po.end_point_uri = gateway.Address;

var auth = new Authorization
{
    merchant_f_login = login,
    merchant_publicKey = publicKey,
    merchant_ivAuth = ivAuth,
    merchant_relay_response_f_relay_response_url = "https://shop.example/relay",
    f_login = login,
    f_website = "shop.example",
    f_test_request = "1",
    f_order_number = "SHOP-2026-0042",
    f_amount = "49.90",
    f_currency = "RON",
    f_language = "ro",
    f_auth_minutes = 20,
};
auth.customer_info.contact.f_email = "ana@shop.example";
auth.f_order_cart.item.Add(new item { prodid = "1", name = "Cana", qty = "1", itemprice = "49.90" });
auth.transaction_relay_response.f_relay_response_url = "https://shop.example/relay";

// Check HasError before reading the response, because the response fields may not be filled when
// the request fails.
var response = auth.Request<po_auth_url_response>();
if (auth.HasError)
{
    Console.WriteLine("Error: " + auth.GetError().Error);
    // The exit code is 1 on error and 0 after the three response fields are printed.
    return 1;
}
Console.WriteLine("po_error_code: " + response.po_error_code);
Console.WriteLine("x_trans_id: " + response.x_trans_id);
Console.WriteLine("po_redirect_url: " + response.po_redirect_url);
return 0;
