"""Stand-in for the site's mail server: an SMTP server on 127.0.0.1 that offers STARTTLS and AUTH,
accepts only the user and password that Web.config gives the pages (keys From and Password), and
writes every message it receives, whole, as a .eml file into a folder. aiosmtpd does the SMTP work.

Usage: smtp_server.py WEB_CONFIG CERT KEY MAIL_FOLDER
"""
import os, ssl, sys, threading, time, uuid
import xml.etree.ElementTree as ET
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

web_config, cert, key, folder = sys.argv[1:5]
settings = {e.get("key"): e.get("value") for e in ET.parse(web_config).getroot().iter("add") if e.get("key")}
user, password, port = settings["From"], settings["Password"], int(settings["Port"])


def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login.decode() == user and auth_data.password.decode() == password
    return AuthResult(success=ok)


class Handler:
    async def handle_DATA(self, server, session, envelope):
        name = time.strftime("%Y%m%d-%H%M%S-") + uuid.uuid4().hex[:8] + ".eml"
        with open(os.path.join(folder, name), "wb") as f:
            f.write(envelope.original_content or envelope.content)
        return "250 Message accepted"


# Mono's SmtpClient sends an HTML body without folding its lines.
SMTP.line_length_limit = 1 << 26

tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
tls.load_cert_chain(cert, key)
# Mono's SmtpClient may offer only older TLS versions and signature algorithms.
tls.minimum_version = ssl.TLSVersion.TLSv1
tls.set_ciphers("DEFAULT:@SECLEVEL=0")
os.makedirs(folder, exist_ok=True)
controller = Controller(Handler(), hostname="127.0.0.1", port=port, tls_context=tls, require_starttls=True,
                        authenticator=authenticator, auth_required=True, auth_require_tls=True)
controller.start()
try:
    threading.Event().wait()
finally:
    controller.stop()
