"""Stand-in for the outside servers, reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT).

It answers as the update server (updates.example, over HTTPS only: a CONNECT tunnel ends in TLS
with the certificate stubs/updates.example.crt, which the caller trusts; VersionInfo.xml and the
update package that stubs/MainProgram builds), as www.baidu.com (/s with wd, rn and pn), ci.aizhan.com (a keyword's
search index) and baidurank.aizhan.com (a site's keywords), computing every page from sites.txt.
A keyword or site that sites.txt lacks is answered 404; any other request gets a plain page
with status 200, so it is also a live proxy to validate.
Usage: python3 stubs/server.py [PORT]   (default 8765)
"""
import hashlib, html, os, ssl, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
PACKAGE = os.path.join(HERE, "MainProgram", "bin", "update.zip")
VERSION = os.path.join(HERE, "MainProgram", "VersionInfo.xml")
CERT = os.path.join(HERE, "updates.example")


def results():
    rows = []
    with open(os.path.join(HERE, "sites.txt"), encoding="utf-8") as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                keyword, site, index = line.rstrip("\n").split("\t")
                rows.append((keyword, site, int(index)))
    return rows


def search(q):
    keyword, rn, pn = q.get("wd", [""])[0], int(q.get("rn", ["10"])[0]), int(q.get("pn", ["0"])[0])
    sites = [s for k, s, _ in results() if k == keyword]
    out = []
    for i, site in enumerate(sites[pn:pn + rn], pn + 1):
        out.append('<div class="result c-container " id="%d"><h3 class="t"><a href="http://%s/">%s</a></h3>'
                   '<div class="f13"><a href="http://%s/" class="c-showurl">%s/&nbsp;</a></div></div>'
                   % (i, site, html.escape(keyword), site, site))
    if sites:
        for page in range(1, 11):
            if page != pn // rn + 1:
                out.append('<a href="/s?wd=%s&pn=%d&rn=%d"><span class="fk"><i class="c-icon"></i></span>'
                           '<span class="pc">%d</span></a>' % (quote(keyword), (page - 1) * rn, rn, page))
    return "\n".join(out)


def quota(keyword):
    for k, _, index in results():
        if k == keyword:
            shown = "<50" if index < 50 else str(index)
            return '<tr><td class="blue t_l"><a href="/%s/">%s</a></td>\n<td align="right">%s</td></tr>' % (
                quote(k), html.escape(k), shown)
    return None


def site_keywords(site):
    out, places = [], {}
    for keyword, s, index in results():
        places[keyword] = places.get(keyword, 0) + 1
        if s == site:
            page, place = (places[keyword] - 1) // 10 + 1, (places[keyword] - 1) % 10 + 1
            out.append('<tr>\n<td class="blue t_l word">\n<a href="#">%s</a>\n</td>\n<td><span class="pos word_record_p">\n%s第%d位\n</span></td>\n'
                       '<td><a href="#" class="zhishu">%d</a></td>\n</tr>' % (
                           html.escape(keyword), "第%d页<br />\n" % page if page > 1 else "", place, index))
    return "\n".join(out) if out else None


def version_info():
    with open(PACKAGE, "rb") as f:
        md5 = hashlib.md5(f.read()).hexdigest().upper()
    with open(VERSION, encoding="utf-8") as f:
        return f.read().replace("<MD5></MD5>", "<MD5>%s</MD5>" % md5).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    secure = False

    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(CERT + ".crt", CERT + ".key")
        TlsHandler(context.wrap_socket(self.connection, server_side=True), self.client_address, self.server)
        self.close_connection = True

    def do_GET(self):
        url = urlsplit(self.path)
        host = url.netloc or self.headers.get("Host", "")
        path, q = unquote(url.path), parse_qs(url.query)
        body, kind = "ok", "text/html; charset=utf-8"
        if host == "updates.example" and not self.secure:
            body = None
        elif host == "updates.example" and path.endswith("/VersionInfo.xml"):
            body, kind = version_info(), "text/xml; charset=utf-8"
        elif host == "updates.example" and path.endswith("/update.zip"):
            with open(PACKAGE, "rb") as f:
                body, kind = f.read(), "application/zip"
        elif host == "www.baidu.com" and path == "/s":
            body = search(q)
        elif host == "ci.aizhan.com":
            body = quota(path.strip("/"))
        elif host == "baidurank.aizhan.com" and path.startswith("/baidu/"):
            body = site_keywords(path[len("/baidu/"):].strip("/"))
        if body is None:
            self.send_error(404)
            return
        data = body if isinstance(body, bytes) else ("<html><body>\n%s\n</body></html>" % body).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


class TlsHandler(Handler):
    secure = True


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Handler).serve_forever()
