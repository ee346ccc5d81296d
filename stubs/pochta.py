#!/usr/bin/env python3
"""Stand-in for Russian Post's tracking service. Usage: pochta.py PORT DATAFILE.
GET /NUMBER answers that number's lines of DATAFILE (number;date;status;place), re-read each time."""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from xml.sax.saxutils import escape


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        number = self.path.strip('/')
        with open(sys.argv[2], encoding='utf-8') as data:
            rows = [line.strip().split(';') for line in data if line.strip()]
        records = ''.join(
            '<Record><barcode>%s</barcode><RegDate>%s</RegDate><Status>%s</Status><RegPlace>%s</RegPlace></Record>'
            % tuple(escape(field) for field in row) for row in rows if row[0] == number)
        body = ('<History>%s</History>' % records).encode('utf-8')
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('localhost', int(sys.argv[1])), Handler).serve_forever()
