#!/usr/bin/env python3
"""Stand-in for the update server (www.member-portal.example): serves this folder over HTTP, so
/update/updlist.xml is a list one version newer than the updlist.xml beside the program.
Usage: update_server.py HOST PORT"""
import functools, http.server, os, sys

handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=os.path.dirname(os.path.abspath(__file__)))
http.server.ThreadingHTTPServer((sys.argv[1], int(sys.argv[2])), handler).serve_forever()
