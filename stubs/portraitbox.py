#!/usr/bin/env python3
"""Stand-in for the photo site, which can't be reached from here.

Usage: python3 stubs/portraitbox.py PORT  (binds to 127.0.0.1)
/ is the code page; submitting a code leads to /gallery?code=CODE, which lists the pictures of
stubs/galleries/CODE/ (none for an unknown code), each served at /galleries/CODE/NAME.
"""
import html
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

GALLERIES = os.path.join(os.path.dirname(os.path.abspath(__file__)), "galleries")

CODE_PAGE = """<!DOCTYPE html>
<html><head><title>Code</title></head><body>
<div id="inputfield"><form action="/gallery" method="get">
<input type="text" name="code"><button type="submit">Show gallery</button>
</form></div>
</body></html>"""

GALLERY_PAGE = """<!DOCTYPE html>
<html><head><title>Gallery</title></head><body>
<div class="masonry">{}</div>
</body></html>"""

PICTURE = '<div class="masonry-item big vertical"><img data-original="{}"></div>'


def pictures(code):
    """The picture names of a gallery in order, or none when no gallery has that code."""
    if code not in os.listdir(GALLERIES):
        return []
    return sorted(os.listdir(os.path.join(GALLERIES, code)))


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == "/":
            self.answer("text/html; charset=utf-8", CODE_PAGE.encode())
        elif url.path == "/gallery":
            code = parse_qs(url.query).get("code", [""])[0]
            host = "http://%s:%d" % self.server.server_address[:2]
            links = [host + "/galleries/%s/%s" % (quote(code), quote(name)) for name in pictures(code)]
            items = "".join(PICTURE.format(html.escape(link)) for link in links)
            self.answer("text/html; charset=utf-8", GALLERY_PAGE.format(items).encode())
        else:
            parts = [unquote(part) for part in url.path.split("/")]
            if len(parts) == 4 and parts[1] == "galleries" and parts[3] in pictures(parts[2]):
                with open(os.path.join(GALLERIES, parts[2], parts[3]), "rb") as picture:
                    self.answer("image/jpeg", picture.read())
            else:
                self.send_error(404)

    def answer(self, kind, body):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Site).serve_forever()
