#!/usr/bin/env python3
"""Stand-in for the licence server that license_library.standard talks to (see README).
Listens on 127.0.0.1 at the port given as its argument and refuses every licence: 401 when the
CNPJ is not 14 digits or the access key is empty, otherwise 200 with an unsuccessful result."""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        pedido = json.loads(self.rfile.read(int(self.headers.get('Content-Length', 0))) or b'{}')
        cnpj = pedido.get('Cnpj') or ''
        if not (len(cnpj) == 14 and cnpj.isdigit()) or not pedido.get('AccessKey'):
            self.send_response(401)
            self.end_headers()
            return
        corpo = json.dumps({'Success': False, 'Descricao': 'Licença recusada para o CNPJ %s, família %s, produto %s.'
                            % (cnpj, pedido.get('Familia'), pedido.get('Produto'))}).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.send_header('Content-Length', str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)


HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
